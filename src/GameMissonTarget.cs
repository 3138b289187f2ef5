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
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void Reset()
    {

    }

	void OnTriggerExit(Collider other) {
    }
    void OnTriggerEnter(Collider other) {
    }
}
