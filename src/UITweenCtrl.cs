/*
 * Groups UITween components by tweenName so that one call can show, hide, snap or query every
 * tween in a group. The list is gathered once in Awake, so tweens created afterwards are not
 * included. SingTon returns a shared instance, creating a GameObject named UITweenCtrl when none
 * is stored.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
/// <summary>
/// Easy TweenControl
/// </summary>
public class UITweenCtrl : MonoBehaviour {

	public UITween [] uiTweens;
	static UITweenCtrl sington;
	
	void Awake(){
		uiTweens = GameObject.FindObjectsOfType<UITween>();
	}
	
	/// <summary>
	/// Returns true if any tween with this name is still running; an unknown name gives false.
	/// </summary>
	public bool GetIsTweening(string tweenName){
		for (int i = 0; i < uiTweens.Length; i++) {
			if(uiTweens[i].tweenName == tweenName && uiTweens[i].isTweening){
				return true;
			}
		}
		return false;
	}
	
	public void Show(string tweenName){
		for (int i = 0; i < uiTweens.Length; i++) {
			if(uiTweens[i].tweenName == tweenName){
				uiTweens[i].Show();
			}
		}
	}
	
	
	public void Hide(string tweenName){
		for (int i = 0; i < uiTweens.Length; i++) {
			if(uiTweens[i].tweenName == tweenName){
				uiTweens[i].Hide();
			}
		}
	}
	
	
	public void SetShow(string tweenName){
		for (int i = 0; i < uiTweens.Length; i++) {
			if(uiTweens[i].tweenName == tweenName){
				uiTweens[i].SetShow();
			}
		}
	}
	
	
	public void SetHide(string tweenName){
		for (int i = 0; i < uiTweens.Length; i++) {
			if(uiTweens[i].tweenName == tweenName){
				uiTweens[i].SetHide();
			}
		}
	}

	public static UITweenCtrl SingTon ()
	{
		// Only instances created here are stored, so a UITweenCtrl placed in a scene is not
		// returned. A destroyed instance compares equal to null under Unity's overload and is
		// replaced.
		if (sington == null){
			GameObject go = new GameObject ();
			go.name = "UITweenCtrl";
			sington =  go.AddComponent<UITweenCtrl>();
			return sington;
		}else{
			return sington;
		}
	}
}
