/*
 * Shows the plane's speed as a number on a text mesh each frame, read from the rigidbody of the
 * scene object named GamePlane. The speed is the velocity magnitude times gameToWorldScale, signed
 * by direction of travel. The display shows its absolute value times showValueScale, truncated to
 * an integer. Updates pause while GameData.isStop is set.
 */
using UnityEngine;
using System.Collections;

public class SpeedGraduation : MonoBehaviour
{
	
	public tk2dTextMesh speedValueText;
	
	
	public GameObject numberParent;
	
	public GameObject numberMesh;
	
	Vector3 targetPoint; //飞机的速度，实际每帧移动量
	public float gameToWorldScale = 1.0f; //数值比例
	public float showValueScale = 1.0f; //显示出来的速度比例
	public float changeSpeed = 100.0f;
	public float upRage = 130.0f;
	public float downRage = -109.0f;
	public float upMax = 137.0f;
	public float downMax = -109.0f;
	ArrayList numers = new ArrayList ();
	
	
	// Use this for initialization
	void  Start ()
	{
	}

	// Update is called once per frame
	void  Update ()
	{
		
		if (GameData.isStop) {

			return;
		}
        // A velocity within 90 degrees of the nose counts as forward and gets a negative sign, but
        // the text takes the absolute value, e.g. magnitude 42.7 with both scales at 1 shows 42
        // either way.
        if (Mathf.Abs(Vector3.Angle(GameObject.Find("GamePlane").rigidbody.velocity,GameObject.Find("GamePlane").transform.forward))<90f)
            targetPoint.y = - gameToWorldScale * GameObject.Find("GamePlane").rigidbody.velocity.magnitude;
        else
            targetPoint.y = gameToWorldScale * GameObject.Find("GamePlane").rigidbody.velocity.magnitude;
		
		speedValueText.text =((int)Mathf.Abs(targetPoint.y * showValueScale)).ToString();
		speedValueText.Commit ();
	}
	
	tk2dTextMesh ReturnNumber (string num, Vector3 localpoint)
	{
		
		tk2dTextMesh tm = ((GameObject)Instantiate (numberMesh)).GetComponent<tk2dTextMesh> ();
		tm.gameObject.transform.parent = numberParent.transform;
		tm.text = num;
		tm.Commit ();
		tm.gameObject.transform.localPosition = localpoint;
		return tm;
	}
}
