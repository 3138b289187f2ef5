/*
 * Scrolls this object's local x from start toward end, wrapping back to start past end, at a rate
 * scaled by the plane's flySpeed. The step per frame is capped at 2000 units. Outside cockpit
 * view, when ThirdCameraCtrl.isfrist is false, the position is held at start.
 */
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
		Vector3 position = transform.localPosition;
        float step = Time.deltaTime*(Speed * GameObject.Find("GamePlane").GetComponent<plane>().flySpeed);
        if(step>2000)
        {

            step = 2000;
        }
        position.x += step;
        if (position.x > end)
            position.x = start;
        if(!GameObject.Find("GamePlane").GetComponent<plane>().ThirdCamera.GetComponent<ThirdCameraCtrl>().isfrist)
        {
            position.x = start;
        }
        transform.localPosition = position;
    }
}
