/*
 * Inspector-serialized holders: Effects groups a customer's effect objects and switches on the
 * happy one, and CustomerVariables holds per-customer timing values.
 */
using System;
using UnityEngine;
[System.Serializable]
public class Effects{
	public GameObject angryEffect;
	public GameObject happyEff;
	public GameObject inEffect;
	public GameObject outEffect;
	
	public void PlayHappyEffect(){
		happyEff.SetActive(true);
	}
}

[System.Serializable]
public class CustomerVariables{
	public float customerEatingTime;
	public float customerWaitTime;
	public float customerAngerTime;
	public float customerOrderTime;
}
