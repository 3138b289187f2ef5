using UnityEngine;

/// <summary>
/// Empty behaviour that adds nothing when attached.
/// </summary>
public class Roke : MonoBehaviour {

	// Use this for initialization
	void Start () {
        
	}

    // Update is called once per frame
	void Update () {
	
	}
}
