/*
 * Runs the in-flight HUD. It wires tk2d buttons to the plane's gun, rocket, view and reset actions
 * and toggles pause through the shared GameData.isStop flag. On each unpaused frame it refreshes
 * the rocket count, radar, countdown and virtual stick, and it turns the stick's offset into
 * barState, -1, 0 or 1 per axis. Other scene objects call ShowSceneUI to pin world-anchored
 * widgets onto this camera.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class FlyUICtrl : MonoBehaviour {
	
	public tk2dSprite menuButtonSprite;
	public tk2dSprite sight;
	public GameStopMenu stopMenu;
	public WinMenu winMenu;
	public GameOverMenu gameoverMenu;
	public tk2dButton viewButton;
	public tk2dButton menuButton;
	public tk2dButton planeResetButton;
	public tk2dButton ctrlBar;
	public tk2dButton shotButton;
	public tk2dButton shot2Button;
	public tk2dSprite cabin1;
	public tk2dSprite cabin2;

	public GameObject ragder;

	public plane gamePlane;
	public bool isBarCtrling = false;
	public Vector2 barState = new Vector2(0f,0f);
	/// <summary>
	/// World position of the stick's rest point, captured in Start; the dead zones and clamps in
	/// BarCtrlDeal are measured from it.
	/// </summary>
	private float barZero;
	private float barXZero;

	public bool istest = false;
	public tk2dTextMesh timetext;
	public tk2dTextMesh rocketTxt;
	public tk2dTiledSprite baseHpBar;

	// Use this for initialization
	void Start () {
		GoogleAnalytics.Client.SendEventHit("Levels",GameData.nowLevel.ToString(),"Start",0);
		gamePlane = GameObject.Find("GamePlane").GetComponent<plane>();
		barZero = ctrlBar.gameObject.transform.position.y;
		barXZero = ctrlBar.gameObject.transform.position.x;
		ctrlBar.ButtonDownEvent += OnBarDown;
		ctrlBar.ButtonUpEvent += OnBarUp;
		shotButton.ButtonDownEvent += OnShot;
		shotButton.ButtonUpEvent += UpOnShot;
		shot2Button.ButtonPressedEvent += OnRocket;
		// Destroy takes effect at the end of the frame, so the view, menu and reset handlers below
		// are still attached even in test mode.
		if(istest){
			Destroy(gameObject);
		}
		viewButton.ButtonPressedEvent += OnViewChange;
		menuButton.ButtonPressedEvent += OnMenu;
		planeResetButton.ButtonPressedEvent += OnResetPlane;
	}
	public void ShowSceneUI(Transform target , Transform targetui , Vector3 offset){
		// A negative z in main-camera space means the target is behind the camera, so the widget
		// is hidden.
		if(Camera.main.transform.InverseTransformPoint(target.position).z<0){
			targetui.localScale = Vector3.zero;
		}else{
			targetui.localScale = Vector3.one;
		}
		
		// Projects the offset anchor to the screen with the main camera, then back into this UI
		// camera's world space, placing the widget 500 units along z from the UI camera.
		Vector3 cameraPos = camera.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(target.position + offset));
		cameraPos.z = camera.transform.position.z + 500 ;

		targetui.rotation = Quaternion.Euler(0f,0f,0f);
		targetui.position = cameraPos;
	}
	public void SetBaseHp(float thp){
		// Width scales from 358 at full health; for example, thp 0.5 gives 179 and yellow. Below
		// 0.3 the second check overrides with red, and no branch here sets the colour back.
		baseHpBar.dimensions = new Vector2(358*thp,14);
		if(thp<0.6f){
			baseHpBar.color = Color.yellow;
		}
		if(thp<0.3f){
			baseHpBar.color = Color.red;
		}
	}
	
	/// <summary>
	/// Flips GameData.isStop, the plane's run state, the stop menu and the button icon together.
	/// </summary>
	public void OnMenu(tk2dButton evt){
		if(GameData.isStop){
			GameData.isStop = false;
			gamePlane.Run();
			stopMenu.Hide();
			menuButtonSprite.SetSprite("t_stop");
		}else{
			GameData.isStop = true;
			gamePlane.Stop();
			stopMenu.Show();
			menuButtonSprite.SetSprite("t_play");
		}
	}
	void OnResetPlane(tk2dButton evt){
		// Ignored while paused or while the plane is destroyed or being destroyed; otherwise the
		// plane's z rotation tweens to 0 over half a second.
		if(GameData.isStop ||
			gamePlane.state=="destroy" ||
			gamePlane.state=="destroying")	return;
		iTween.RotateTo(gamePlane.gameObject,iTween.Hash("Z",0,"time",0.5,"easeType",iTween.EaseType.easeOutExpo));
	}
	void OnViewChange(tk2dButton evt){
		if(GameData.isStop ||
			gamePlane.state=="destroy" ||
			gamePlane.state=="destroying"
			)	return;
		ChangeView();
	}
	
	// Update is called once per frame
	void Update () {
	if(!GameData.isStop){
			rocketTxt.text = "" + gamePlane.rocket;
			rocketTxt.Commit();
			// The stick is processed only when the plane is not in gun mode, so barState keeps its
			// last values while the gun is in use.
			if(!gamePlane.isUseGun)
				BarCtrlDeal();
			RadarUpdate();
			TimeCtrl();
		}
	}
	
	void OnShot(tk2dButton evt){
		gamePlane.Shot();
	}
	void UpOnShot(tk2dButton evt){
		gamePlane.EndShot();
	}
	void OnRocket(tk2dButton evt){
		// The count is decremented before firing; once it reaches zero, the rocket button is
		// hidden by zero scale.
		if(gamePlane.rocket>0){
			gamePlane.rocket-=1;
			gamePlane.ShotRocket();
		}
		if(gamePlane.rocket ==0)
			shot2Button.transform.localScale = Vector3.zero;
	}
	
	void TimeCtrl(){
		// The remaining time is kept on MissionCtrl and only decremented on unpaused frames, so
		// pausing freezes it. It is shown as minutes:seconds without padding; for example, 125.7
		// displays as 2:5.
		GameObject.Find("a_Mission").GetComponent<MissionCtrl>().time -=Time.deltaTime;
		timetext.text = ""+(int)(GameObject.Find("a_Mission").GetComponent<MissionCtrl>().time/60)+":"+(int)(GameObject.Find("a_Mission").GetComponent<MissionCtrl>().time - (int)(GameObject.Find("a_Mission").GetComponent<MissionCtrl>().time/60)*60);
		timetext.Commit();
	}
	
	
	public void ChangeView(){
		// The isfrist flag picks the direction: switching to first person slides cabin2 to local y
		// 0 over one second, and switching back slides it to -482.3.
		if(!gamePlane.ThirdCamera.GetComponent<ThirdCameraCtrl>().isfrist){
			gamePlane.ThirdCamera.GetComponent<ThirdCameraCtrl>().ChangeFirst();
			iTween.MoveTo(cabin2.gameObject,iTween.Hash("y",0,"time",1,"islocal",true));
		}else{
			gamePlane.ThirdCamera.GetComponent<ThirdCameraCtrl>().ChangeThird();
			iTween.MoveTo(cabin2.gameObject,iTween.Hash("y",-482.3f,"time",1,"islocal",true));
		}
	}
	
	void RadarUpdate(){
		// The radar turns with the plane's yaw.
		ragder.gameObject.transform.rotation = Quaternion.Euler(0,0,gamePlane.gameObject.transform.eulerAngles.y);

		if(Input.GetKeyDown(KeyCode.A)){
			ChangeView();
		}
	}
	
	void BarCtrlDeal(){
		// While the stick is held, each axis reads ±1 beyond 20 units vertically or 19
		// horizontally from the rest point. barState is read before this frame's touch moves the
		// knob, so it lags by one frame.
		if(isBarCtrling){
			if(ctrlBar.gameObject.transform.position.y>barZero + 20){
				barState.y = 1;
			}else if(ctrlBar.gameObject.transform.position.y<barZero - 20){
				barState.y = -1;
			}else{
				barState.y = 0;
			}
			if(ctrlBar.gameObject.transform.position.x>barXZero + 19){
				barState.x = 1;
			}else if(ctrlBar.gameObject.transform.position.x<barXZero - 19){
				barState.x = -1;
			}else{
				barState.x = 0;
			}
			
			// A finID of -1 means no finger is tracked. The matching touch drags the knob to its
			// world point under the stick's view camera, then clamps it to ±40 vertically and ±20
			// horizontally.
			if(ctrlBar.finID!=-1){
				for(int i=0;i<Input.touchCount;i++){
					Touch touch = Input.GetTouch(i);
					if(touch.fingerId == ctrlBar.finID){
						// An ended or cancelled touch stops the scan without moving the knob.
						if(touch.phase==TouchPhase.Ended || touch.phase== TouchPhase.Canceled){
							break;
						}
						Vector3 temp = ctrlBar.gameObject.transform.position;

						temp.y = ctrlBar.viewCamera.ScreenToWorldPoint(touch.position).y;
						temp.x = ctrlBar.viewCamera.ScreenToWorldPoint(touch.position).x;
						ctrlBar.gameObject.transform.position = temp;
						
						if(ctrlBar.gameObject.transform.position.y>barZero + 40){
							Vector3 temp1 = ctrlBar.gameObject.transform.position;
							temp1.y = barZero + 40;
							ctrlBar.gameObject.transform.position = temp1;
						}
						if(ctrlBar.gameObject.transform.position.y<barZero - 40){
							Vector3 temp1 = ctrlBar.gameObject.transform.position;
							temp1.y = barZero - 40;
							ctrlBar.gameObject.transform.position = temp1;
						}	
						if(ctrlBar.gameObject.transform.position.x>barXZero + 20){
							Vector3 temp1 = ctrlBar.gameObject.transform.position;
							temp1.x = barXZero + 20;
							ctrlBar.gameObject.transform.position = temp1;
						}
						if(ctrlBar.gameObject.transform.position.x<barXZero - 20){
							Vector3 temp1 = ctrlBar.gameObject.transform.position;
							temp1.x = barXZero - 20;
							ctrlBar.gameObject.transform.position = temp1;
						}	
					}
				}
			}
		}else{
			// Once released, both axes read zero and the knob steps back toward the rest point by
			// 200 × deltaTime per axis each frame.
			barState.x = 0;
			barState.y = 0;
			Vector3 temp = ctrlBar.gameObject.transform.position;
			if(temp.y!=barZero || temp.x!=barXZero){
				if(temp.y>barZero)
					temp.y -= Time.deltaTime *200;
				if(temp.y<barZero)
					temp.y += Time.deltaTime *200;
				if(temp.x>barXZero)
					temp.x -= Time.deltaTime *200;
				if(temp.x<barXZero)
					temp.x += Time.deltaTime *200;
				ctrlBar.gameObject.transform.position = temp;
			}
		}
	}
	void OnBarDown(tk2dButton evt){
		// Pressing snaps the knob's y to the rest line before dragging starts and leaves x
		// unchanged.
		Vector3 temp = ctrlBar.gameObject.transform.position;
		temp.y = barZero;
		ctrlBar.gameObject.transform.position = temp;
		isBarCtrling = true;
	}
	void OnBarUp(tk2dButton evt){
		isBarCtrling = false;
	}
}
