using UnityEngine;

/// <summary>
/// Holds an object and a target sprite, with no behaviour of its own.
/// </summary>
public class Mission : MonoBehaviour {
    public GameObject obj;
    public tk2dSprite targetPoint;
	// Use this for initialization
	void Start () {
	
	}

    // Update is called once per frame
	void Update () {
	
	}
}
