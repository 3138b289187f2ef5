/*
 * Locks onto a mission target that enters this trigger if it is on layer 11, named FirePoint,
 * current and unfinished. It sets the target's islock flag and plays a lock sound. The lock is
 * dropped on trigger exit, or in Update once the target is marked over.
 */
using UnityEngine;

public class FireCube : MonoBehaviour {
	public bool haveTarget = false;
	public GameMissonTarget target;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(haveTarget){
			if(target.isOver){
				haveTarget = false;
				target = null;
			}
		}
	}
	void OnTriggerEnter(Collider other) {
		if(other.gameObject.layer == 11 &&
			other.gameObject.GetComponent<GameMissonTarget>() && 
			other.gameObject.GetComponent<GameMissonTarget>().targetName == "FirePoint"
			&& other.gameObject.GetComponent<GameMissonTarget>().isNow
			&& !other.gameObject.GetComponent<GameMissonTarget>().isOver
			){
				target = other.gameObject.GetComponent<GameMissonTarget>();
				haveTarget = true;
				target.islock = true;
				SoundEffect.PlayEffect("ps_lock",1f,1f,0);
		}
	}
	void OnTriggerExit(Collider other) {
		// Only the exit of the locked object clears the lock; exits by any other collider are
		// ignored.
		if(target && target.gameObject == other.gameObject){
			target.islock = false;
			print("nononon");
			haveTarget = false;
			target = null;
		}
	}
}
