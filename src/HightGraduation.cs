/*
 * Shows the player's altitude as a whole number of metres, read each frame from the GamePlane
 * object's height.
 */
using UnityEngine;
using System.Collections;

public class HightGraduation : MonoBehaviour {
    ArrayList numers=new ArrayList();
    public tk2dTextMesh speedValueText;
    public GameObject numberParent;
    public GameObject numberMesh;
    Vector3 targetPoint;
    public float gameToWorldScale=1;
    public float showValueScale = 1;
    public float changeSpeed = 100f;
    public float upRage = 130f;
    public float downRage = -109f;
    public float upMax = 137f;
    public float downMax = -109f;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

        targetPoint.y = -gameToWorldScale * GameObject.Find("GamePlane").transform.position.y;
        // The value is scaled, made positive and truncated, so with both scales at 1 a plane at y
        // 52.7 reads "52m".
        speedValueText.text = ((int)Mathf.Abs(targetPoint.y * showValueScale)).ToString()+"m";
        speedValueText.Commit();

	}

    tk2dTextMesh ReturnNumber(string num, Vector3 localpoint)
    {
        tk2dTextMesh one = ((GameObject)Instantiate(numberMesh)).GetComponent<tk2dTextMesh>();
        one.gameObject.transform.parent = numberParent.transform;
        one.text = num;
        one.Commit();
        one.gameObject.transform.localPosition = localpoint;
        return one;
    }
}
