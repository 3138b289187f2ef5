/*
 * FlyOver marks the linked mission target finished, stops the trail emitting and hides this object
 * by zero scale.
 */
using UnityEngine;

public class Dan : MonoBehaviour {
	public GameMissonTarget target;
	public Trail trail;
	// Use this for initialization
	void Start () {
	}
	
	public void FlyOver(){
		target.isOver = true;
		trail.emit = false;
		gameObject.transform.localScale = new Vector3(0f,0f,0f);
	}
}
