using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
/// <summary>
/// UITween is - base class for all tween animation in UI system.
/// </summary>
public class UITween : MonoBehaviour {

	public float showDelayTime;
	public float hideDelayTime;
	
	public float tweenShowTime = 0.5f;
	public float tweenHideTime = 0.5f;
	
	public EaseType ShowEaseType;
	public EaseType HideEaseType;
	public UpdateType updateType;
	
	public bool hideAtFirst = true;
	public bool isTweening;
	public bool autoPlay; 
	public string tweenName = string.Empty;
	
	void Start () {
		if(autoPlay){
			Show ();
		}
	}
	
	/// <summary>
	/// When Over override this
	/// </summary>
	public virtual void Show () {
		isTweening = true;
	}
	
	/// <summary>
	/// When Over override this
	/// </summary>
	public virtual void Hide (){	
		isTweening = true;
	}
	
	public virtual void SetShow (){
	}
	
	public virtual void SetHide (){
	}
	
	public virtual void TweenOver (){
		isTweening = false;
	}

}
