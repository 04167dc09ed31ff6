/*
 * Pools visual effect objects per prefab. Start pre-creates amountToPool inactive copies under a
 * VFXPool container, PlayEffects takes one out, positions it and activates it, and PoolObject puts
 * one back. Objects are matched to their prefab by name.
 */
using UnityEngine;
using System.Collections.Generic;
 
 
public class meVFXController : MonoBehaviour {
	
	public static meVFXController vfxController;
	
	public VFXObject[] vfxObjectPrefabs;
	protected GameObject containerObject;
	public List<GameObject>[] pooledObjects;
    public int defaultBufferAmount = 3;
	void Awake(){
		vfxController = this;
	}
	
	public static GameObject PlayEffects(string effName, Vector3 pos)
	{
		GameObject gm = vfxController.GetObjectForType (effName, true);
        if (gm != null)
            gm.transform.position = pos;

        return gm;
	}

	void Start()
	{
		containerObject = new GameObject ("VFXPool");
		pooledObjects = new List<GameObject>[vfxObjectPrefabs.Length];
		int inc = 0;
		foreach (VFXObject obj in vfxObjectPrefabs) {
			    pooledObjects[inc] = new List<GameObject>();
				for (int i = 0; i < obj.amountToPool; i++) {
					GameObject eff = Instantiate (obj.vfxPrefab);
				     // Renaming to the prefab's name drops Unity's Clone suffix, so PoolObject can
				     // match the copy.
				     eff.name = obj.vfxPrefab.name;
					PoolObject(eff);
				}
				inc++;
		}
	}
	
	private GameObject GetObjectForType (string objectType, bool onlyPooled) {
		for (int i=0; i<vfxObjectPrefabs.Length; i++) {
			GameObject prefab = vfxObjectPrefabs[i].vfxPrefab;
			if (prefab.name == objectType) {
				// Takes the oldest pooled copy. With onlyPooled set, as PlayEffects does, an empty
				// pool returns null instead of creating a new object.
				if (pooledObjects[i].Count > 0) {
					GameObject pooledObject = pooledObjects[i][0];
					pooledObjects[i].RemoveAt(0);
					pooledObject.transform.parent = null;
					pooledObject.SetActive(true);
					return pooledObject;
				}
				else if (!onlyPooled) {
					return Instantiate(vfxObjectPrefabs[i].vfxPrefab);
				}
				break;
			}
		}
		return null;
	}
	
	public void PoolObject (GameObject obj) {
		
		for (int i=0; i<vfxObjectPrefabs.Length; i++) {
			// An object whose name matches no prefab is left active and is not pooled.
			if (vfxObjectPrefabs[i].vfxPrefab.name == obj.name) {
					obj.SetActive(false);
					obj.transform.parent = containerObject.transform;
					pooledObjects[i].Add(obj);
					return;
			}
		}
	}
	
	[System.Serializable]
	public class VFXObject{
		public GameObject vfxPrefab;
		public int amountToPool;
	}
}
