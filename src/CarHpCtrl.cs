/*
 * Shows a target's health bar for showTime seconds after each SetHp call, pinning it to the target
 * every frame through FlyUICtrl.ShowSceneUI and hiding it by zero scale otherwise. The bar's x
 * scale is the clamped health fraction, and its colour steps from green to yellow to red.
 */
using UnityEngine;

public class CarHpCtrl : MonoBehaviour {
	public Transform target;
	public Vector3 offset;
	public tk2dSprite hpsprite;
	public bool isShow = false;
	public IsInCamera isInCamera;
	public float showTime = 2f;
	// Use this for initialization
	void Start () {
		hpsprite.color = Color.green;
	}
	
	// Update is called once per frame
	void Update () {
		if(isShow)
			GameObject.Find("a_FlyUICamera").GetComponent<FlyUICtrl>().ShowSceneUI(target,this.transform,offset);
		else
			this.transform.localScale = new Vector3(0f,0f,0f);
		
		if(Input.GetKeyDown(KeyCode.A)){
			SetHp(0.5f);
		}
	}
	
	void EndShow(){
		isShow = false;
		this.transform.localScale = new Vector3(0f,0f,0f);
		this.transform.localPosition = new Vector3(0f,0f,0f);
	}
	
	public void SetHp(float hp){
		// Skipped entirely while an assigned isInCamera reports it is not rendering, so the bar
		// neither appears nor has its timer reset.
		if(isInCamera && !isInCamera.isRendering){
			return;
		}
		if(!isShow){
			this.transform.localScale = new Vector3(1f,1f,1f);
			isShow = true;
			Invoke("EndShow",showTime);
		}else{
			// A repeat call cancels the pending EndShow, so the bar stays up for showTime after
			// the latest hit.
			CancelInvoke("EndShow");
			Invoke("EndShow",showTime);
		}
		
		if(hp<0)hp = 0;
		hpsprite.transform.localScale = new Vector3(hp,1f,1f);
		// For example, hp 0.5 turns the bar yellow and 0.2 turns it red; hp 0 matches no branch
		// and keeps the previous colour.
		if(hp>0.7){
			hpsprite.color = Color.green;
			return;
		}
		if(hp>0.3){
			hpsprite.color = Color.yellow;
			return;
		}
		if(hp>0){
			hpsprite.color = Color.red;
			return;
		}
	}
}
