using UnityEngine;

public class airscrew : MonoBehaviour
{
	plane airplane;
	float inverseMaxSpeed;
	Rigidbody planeRigibody;
	// Use this for initialization
	void Start ()
	{
		airplane = GameObject.Find("GamePlane").GetComponent<plane>();
		planeRigibody = airplane.rigidbody;
		// Stores the reciprocal, so spin reaches 3000°/s at flySpeedMax and scales down
		// proportionally.
		inverseMaxSpeed = 1/airplane.flySpeedMax;
	}
	
	// Update is called once per frame
	void Update ()
	{
		transform.Rotate(0,0,airplane.flySpeed * inverseMaxSpeed*3000*Time.deltaTime);
	}
	}
