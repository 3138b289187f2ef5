using UnityEngine;

public class FireEffect : MonoBehaviour {
	public tk2dSprite fire;
	plane airplane;
	float maxSpeed;
	Rigidbody planeRigibody;
	// Use this for initialization
	void Start () {
		airplane  = GameObject.Find("GamePlane").GetComponent<plane>();
		planeRigibody = airplane.rigidbody;
		maxSpeed = 1 /  airplane.flySpeedMax;
	}
	
	// Update is called once per frame
	void Update () {
		fire.color= new Color(1f,1f,1f,planeRigibody.velocity.magnitude * maxSpeed*0.5f);
	}
}
