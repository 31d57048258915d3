/*
 * Trigger volume that clones each object in LoadList in place, one every SpawnTime seconds. This
 * happens when an object tagged mainTruck enters and ActiveTrigger is Enter. OnValidate refills
 * LoadList with this object's direct children whenever the component is edited, which replaces
 * manual Inspector changes to the list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class LoadUnloadClass : MonoBehaviour {

	public bool SpawnActive;
	 

	public enum TriggerType
	{
		Enter,
		Stay,
		Exit,
	};
	public TriggerType ActiveTrigger;
	public struct TriggerName{
		string name;
	}

	public TriggerName TName;

	public GameObject[] LoadList;

	public float SpawnTime = 0.35f;



    void OnValidate(){
        GetObjectList();
	}
	void OnTriggerEnter(Collider other)
	{

		//Normal Trigger
		if (ActiveTrigger == TriggerType.Enter)
		{
			if (other.gameObject.CompareTag("mainTruck"))
			{
				StartCoroutine(LoadEnterAI());
			}
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (ActiveTrigger == TriggerType.Exit)
		{
			if (other.gameObject.CompareTag("mainTruck"))
			{
			}
		}
	}
    	public void GetObjectList() {

		List<GameObject> ModelList = new List<GameObject>();
		foreach(Transform child in gameObject.transform)
		{
			ModelList.Add(child.gameObject);
		}

		//NativeList
		LoadList = new GameObject[ModelList.Count];

		for(int i=0; i < ModelList.Count; i++)
		{
			LoadList[i] = ModelList[i];
		}
	}

	IEnumerator LoadEnterAI() {

		foreach (GameObject child in LoadList) {
			yield return new WaitForSeconds(SpawnTime);
			// Every entry starts a new pass, and clones get no parent.
			GameObject.Instantiate(child, child.transform.position, child.transform.rotation);
		}
		yield return new WaitForSeconds(SpawnTime);

		StopCoroutine("LoadEnterAI"); 
	}
}
