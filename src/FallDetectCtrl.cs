using UnityEngine;

public class FallDetectCtrl : MonoBehaviour {
	public bool isLand = false;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	void OnTriggerEnter(Collider other){
		isLand = true;
	}
	void OnTriggerExit(Collider other){
		isLand = false;
	}
	
}
