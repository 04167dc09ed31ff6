/*
 * Exposes tandoor station effect objects through a static instance assigned in Awake.
 */
using UnityEngine;

public class meInGameVFX : MonoBehaviour {
	private static meInGameVFX instance;
	public GameObject[] tandoorStationsEffects;
	public static meInGameVFX Instance{
		get{return instance;}
	}
	void Awake () {
		instance = this;
	}
}
