/*
 * Keeps a list of objects named "AI" inside this trigger volume, and shows a red, smaller sight
 * while any are present.
 */
using UnityEngine;
using System.Collections.Generic;
public class InTarget : MonoBehaviour {
	public Weapon weapon;
	public plane fly;
	public List<GameObject> targets;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(targets.Count>0)
		{
			fly.uiCamera.sight.color=Color.red;
			fly.uiCamera.sight.scale=new Vector3(0.9f,0.9f,0.9f);
		}
		else{
			fly.uiCamera.sight.color=Color.cyan;
			fly.uiCamera.sight.scale=new Vector3(1f	,1f,1f);
		}
		// Dead helicopters are removed walking backwards, so RemoveAt does not shift entries that
		// are still to be checked.
		for(int i=targets.Count-1;i>=0;i--)
		{
			if(targets[i].GetComponent<HelicopterAI>().hp<=0)
			{
				targets.RemoveAt(i);
			}
		}
	}
	void OnTriggerEnter(Collider other) {
		if(other.gameObject.name=="AI")
		{
			targets.Add(other.gameObject);
		}
	}
	void OnTriggerExit(Collider other) {
		if(other.gameObject.name=="AI")
		{
			targets.Remove(other.gameObject);
		}
	}
}
