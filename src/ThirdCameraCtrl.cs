/*
 * Moves the game camera between a chase view and a cockpit view of the plane named GamePlane. In
 * chase view, FixedUpdate eases the camera toward followCube in flight or landingFollowCube while
 * landing, always aiming at lookTarget. ChangeFirst and ChangeThird switch views by reparenting
 * the camera and toggling the PlaneArrow renderer. lightCtrl reads isfrist to know which view is
 * active.
 */
using UnityEngine;

public class ThirdCameraCtrl : MonoBehaviour
{
	public GameObject followCube;
	public GameObject firstCube;
	
	public bool isfrist= false;
	
	public GameObject landingFollowCube;
	
	public GameObject lookTarget;
	
	public float follwSpeed = 10;
	// Use this for initialization
	void Start () 
	{
        // Places the landing chase point at a fixed offset in its parent's local space before any
        // landing follow starts.
        landingFollowCube.transform.localPosition = new Vector3(74, 38, -34);
        if (isfrist)
		{
            GameObject.Find("PlaneArrow").renderer.enabled = true;
		}
		else
		{
            GameObject.Find("PlaneArrow").renderer.enabled = false;
        }

	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	public void ChangeFirst()
	{
		isfrist = true;
		GameObject.Find("PlaneArrow").renderer.enabled = true;
		// Parenting to the look target carries the cockpit camera with the plane. The tween then
		// slides it, in the look target's space, to firstCube over one second.
		transform.parent = lookTarget.transform;
		transform.localRotation = Quaternion.Euler(0,0,0);
		iTween.MoveTo(gameObject,iTween.Hash("position",lookTarget.transform.InverseTransformPoint(firstCube.transform.position),"time",1,"islocal",true,"looktarget",firstCube,"name","changefirst"));
	}
	
	public void ChangeThird()
	{
        GameObject.Find("PlaneArrow").renderer.enabled = false;
		// Returning to chase view detaches the camera from the look target, stops the cockpit
		// slide tween and drops it 20 units above followCube, so the flight lerp starts from
		// there.
		transform.parent = lookTarget.transform.parent;
		isfrist = false;
		iTween.Stop(gameObject);
		Vector3 position = followCube.transform.position;
		position.y += 20;
		transform.position = position;
	}
	
	void FixedUpdate()
	{
		if (GameData.isStop)
		{

			return;
		}
		if(!isfrist)
		{
			
			if(GameObject.Find("GamePlane").GetComponent<plane>().state == "flight")
			{
				// The lerp factor is fixedDeltaTime times follwSpeed, e.g. 0.02 × 10 = 0.2, so
				// each step closes a fifth of the remaining distance.
				transform.position = Vector3.Lerp(transform.position,followCube.transform.position,Time.fixedDeltaTime*follwSpeed);
				camera.transform.LookAt(lookTarget.transform);
			}
			if(GameObject.Find("GamePlane").GetComponent<plane>().state == "landing")
			{
				transform.position = Vector3.Lerp(transform.position,landingFollowCube.transform.position,Time.deltaTime*follwSpeed);
				camera.transform.LookAt(lookTarget.transform);
			}
		}
		
		// The destroying and destroy states are checked in either view: destroying eases toward
		// followCube at a fixed rate of 2, and destroy only keeps the camera aimed.
		if(GameObject.Find("GamePlane").GetComponent<plane>().state == "destroying")
		{
			transform.position = Vector3.Lerp(transform.position,followCube.transform.position,Time.deltaTime*2f);
			camera.transform.LookAt(lookTarget.transform);
		}
		if(GameObject.Find("GamePlane").GetComponent<plane>().state == "destroy")
		{
			camera.transform.LookAt(lookTarget.transform);
		}
	}
}
