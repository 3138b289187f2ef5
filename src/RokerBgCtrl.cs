/*
 * Tilts this background by up to 30 degrees either way to follow the sign of the plane's vertical
 * direction, turning at 60 degrees per second.
 */
using UnityEngine;

public class RokerBgCtrl : MonoBehaviour {
    plane gamePlane;
    float angle;
	// Use this for initialization
	void Start () {
        gamePlane = GameObject.Find("GamePlane").GetComponent<plane>();
	}

    // Update is called once per frame
	void Update () {
	   if(gamePlane.dirVector.y > 0){
		      angle += Time.deltaTime*60;
            if(angle > 30){
                angle = 30;
            }
       }  
       if(gamePlane.dirVector.y < 0){
           angle -= Time.deltaTime * 60;
            if(angle < -30)
            {
                angle = -30;
            }
       }
        // With no vertical input the angle drifts back toward 0 at the same rate.
        if(gamePlane.dirVector.y == 0){
           if(angle > 0){
                angle -= Time.deltaTime * 60;
            }
            if(angle < 0){
                angle += Time.deltaTime * 60;
            }
       }
        transform.localRotation = Quaternion.Euler(new Vector3(0,0,angle));
	}
}
