using UnityEngine;

public class lightCtrl : MonoBehaviour
{

	// Use this for initialization
    public float start = -609.386f;
    public float end = 570.7488f;
    public float Speed = 60;
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
		Vector3 tv = transform.localPosition;
        float tf = Time.deltaTime*(Speed * GameObject.Find("GamePlane").GetComponent<plane>().flySpeed);
        // Caps each frame's step at 2000 units.
        if(tf>2000)
        {

            tf = 2000;
        }
        tv.x += tf;
        // Past end the light wraps back to start. Outside cockpit view it is held at start.
        if (tv.x > end)
            tv.x = start;
        if(!GameObject.Find("GamePlane").GetComponent<plane>().ThirdCamera.GetComponent<ThirdCameraCtrl>().isfrist)
        {
            tv.x = start;
        }
        transform.localPosition = tv;
    }
}
