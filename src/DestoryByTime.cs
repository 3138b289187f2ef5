/*
 * Destroys its GameObject useTime seconds after Start, one second by default.
 */
using UnityEngine;

public class DestoryByTime : MonoBehaviour {
	public float useTime = 1;
	// Use this for initialization
	void Start () {
		Invoke("DestroyObj",useTime);
	}
	
	void DestroyObj(){
		Destroy(gameObject);
	}
}
