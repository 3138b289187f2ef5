using UnityEngine;

public class GameMissonTarget : MonoBehaviour {
	public string targetName="StopPoint";

	public bool isOver;
	public bool isNow;
	public bool islock;
	public static float pitch=1.0f;
	Vector3 oldRotation;
	Vector3 oldPosition;
	Vector3 oldScale;
	Color oldColor;

	bool hasland;
	// Use this for initialization
	void Start () {
		oldPosition = transform.position;
		oldRotation = transform.eulerAngles;
		oldScale = transform.localScale;
		if(renderer)
			oldColor = renderer.material.color;
	}
	
	// Update is called once per frame
	void Update () {
		// A stop point is over once the helicopter has landed on it and stopped.
		if(targetName == "StopPoint" && hasland && !isOver){
			plane gamePlane = GameObject.Find("GamePlane").GetComponent<plane>();
			if(gamePlane.state == "landing" && gamePlane.flySpeed == 0)
				isOver = true;
		}
	}

    public void Reset()
    {
		transform.position = oldPosition;
		transform.eulerAngles = oldRotation;
		transform.localScale = oldScale;
		if(renderer)
			renderer.material.color = oldColor;
		isOver = false;
		isNow = false;
		islock = false;
		hasland = false;
    }

	void OnTriggerExit(Collider other) {
		if(IsPlane(other))
			hasland = false;
    }
    void OnTriggerEnter(Collider other) {
		if(!isNow || isOver || !IsPlane(other))
			return;
		if(targetName == "FlyPoint")
			isOver = true;
		if(targetName == "StopPoint")
			hasland = true;
    }

	/// <summary>
	/// The player's helicopter: the GamePlane or a collider among its children, but not its Detect volumes.
	/// </summary>
	bool IsPlane(Collider other){
		GameObject gamePlane = GameObject.Find("GamePlane");
		if(LayerMask.LayerToName(other.gameObject.layer) == "Detect")
			return false;
		for(Transform t = other.transform; t != null; t = t.parent){
			if(t.gameObject == gamePlane)
				return true;
		}
		return false;
	}
}
