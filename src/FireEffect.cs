using UnityEngine;

public class FireEffect : MonoBehaviour {
	public tk2dSprite fire;
	plane airplane;
	float inverseMaxSpeed;
	Rigidbody planeRigibody;
	// Use this for initialization
	void Start () {
		airplane  = GameObject.Find("GamePlane").GetComponent<plane>();
		planeRigibody = airplane.rigidbody;
		inverseMaxSpeed = 1 /  airplane.flySpeedMax;
	}
	
	// Update is called once per frame
	void Update () {
		fire.color= new Color(1f,1f,1f,planeRigibody.velocity.magnitude * inverseMaxSpeed*0.5f);
	}
}
