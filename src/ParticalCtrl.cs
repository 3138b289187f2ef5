/*
 * Spins this effect about the vertical and turns its label toward the player's plane; the label
 * shows only while its stop point is the current target.
 */
using UnityEngine;

public class ParticalCtrl : MonoBehaviour {
 public GameObject stoptext;
    public GameMissonTarget stoppoint;

    int dir = 1;
    float avalue = 1;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        // The x tilt stays at 90 while y gains 100 degrees per second.
        transform.rotation = Quaternion.Euler(90, transform.rotation.eulerAngles.y+Time.deltaTime * 100, 0);
        stoptext.transform.LookAt(GameObject.Find("GamePlane").transform);
        if (stoppoint.isNow)
        {
            stoptext.transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            stoptext.transform.localScale = new Vector3(0, 0, 0);
        }
	}
}
