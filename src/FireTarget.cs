/*
 * Drives a mission target's visuals each frame from its flags: a pulsing circle while it is
 * locked, an explosion once it is over, and a marker facing GamePlane while it is the current
 * target.
 */
using UnityEngine;

public class FireTarget : MonoBehaviour {
	public GameObject circle;
	public GameMissonTarget mission;
	public ParticleSystem part;
	public GameObject here;
	// Use this for initialization
	void Start () {
		iTween.Init(circle);
	}
	
	// Update is called once per frame
	void Update () {
		if(mission.islock){
			// A zero x scale marks the circle as idle, so the ping-pong scale tween starts once
			// per lock rather than every frame.
			if(circle.transform.localScale.x == 0){
				iTween.ScaleTo(circle.gameObject,iTween.Hash("time",0.5f,"looptype",iTween.LoopType.pingPong,"x",1.2f,"y",1.2f,"easetype",iTween.EaseType.easeInOutQuad));
				circle.transform.localScale = new Vector3(1f,1f,1f);
			}
			gameObject.transform.LookAt(GameObject.Find("GamePlane").transform);
		}else{
			if(circle.transform.localScale.x != 0){
				iTween.Stop(circle.gameObject);
				circle.transform.localScale = new Vector3(0f,0f,0f);
			}
		}
		if(mission.isOver){
			// Zeroing the mission's scale also serves as a done marker, so the explosion sound and
			// particles play only once.
			if(mission.transform.localScale.x != 0){
				SoundEffect.PlayEffect("ps_Explo",1f,1f,0);
				part.Play();
				mission.gameObject.transform.localScale=new Vector3(0,0,0);
			}
		}
		if(mission.isNow){
			here.transform.LookAt(GameObject.Find("GamePlane").transform);
			here.transform.localScale = new Vector3(1f,1f,1f);
		}else{
			here.transform.localScale = new Vector3(0f,0f,0f);
			print("fuck");
		}
	}
	
}
