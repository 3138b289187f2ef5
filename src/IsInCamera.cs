using UnityEngine;

public class IsInCamera : MonoBehaviour {
	public bool isRendering=false;
	float lastTime=0;
	float curtTime=0;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		isRendering=curtTime!=lastTime?true:false;
		lastTime=curtTime;
	}
	void OnWillRenderObject(){
		
		curtTime=Time.time;
	}
}
