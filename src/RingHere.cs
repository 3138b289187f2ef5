using UnityEngine;

public class RingHere : MonoBehaviour {
    public GameMissonTarget mission;
	// Use this for initialization
	void Start () {
	
	}

    // Update is called once per frame
	void Update () {
        // Shown at 1/15 scale only while its mission is current and not over.
        if (mission.isNow && mission.isOver == false)
        {
            this.transform.localScale = new Vector3(1f / 15f, 1f / 15f, 1f / 15f);
        }
        else
        {
            this.transform.localScale = new Vector3(0, 0, 0);
        }
	}
}
