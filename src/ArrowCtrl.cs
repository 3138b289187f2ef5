using UnityEngine;

public class ArrowCtrl : MonoBehaviour {

	// Use this for initialization
	void Start () {
		this.transform.localScale = Vector3.zero;
	}
	
	// Update is called once per frame
	void Update () {
		gameObject.transform.LookAt(GameObject.Find("a_Mission").GetComponent<MissionCtrl>().nowTarget.gameObject.transform);
	}
}
