/*
 * Fades a tk2d sprite between showColor and hideColor with HOTween, using UITween's timing, easing
 * and isTweening flag. The renderer is switched on before every change, and after a tween it is
 * switched off only when the final alpha is exactly zero.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class UITKSpriteColorTween : UITween {
	public bool hideColorFromNow;
	public tk2dBaseSprite sprite;
	public Color showColor = new Color(1f,1f,1f,1f); 
	public Color hideColor = new Color(1f,1f,1f,1f); 
	void Awake () {
		// The sprite is always fetched from this object, replacing any inspector value, and it
		// must exist before hideColorFromNow reads its colour.
		sprite = this.GetComponent<tk2dBaseSprite>();
		if(hideColorFromNow)
			hideColor = sprite.color;
		if(hideAtFirst)
			SetHide();
	}
	
	public override void Show () {
		base.Show ();
		this.renderer.enabled = true;
		HOTween.To(sprite,tweenShowTime,
			new TweenParms().Prop("color",showColor).Ease(ShowEaseType).Delay(showDelayTime).UpdateType(updateType).OnComplete(TweenOver)
			);
	}
	
	public override void Hide (){	
		base.Hide ();
		this.renderer.enabled = true;
		HOTween.To(sprite,tweenHideTime,
			new TweenParms().Prop("color",hideColor).Ease(HideEaseType).Delay(hideDelayTime).UpdateType(updateType).OnComplete(TweenOver)
			);
	}
		
	/// <summary>
	/// 设置成隐藏状态
	/// </summary>
	public override void SetHide (){
		base.SetHide ();
		this.renderer.enabled = true;
		sprite.color = hideColor;
	}

	/// <summary>
	/// 设置为现实状态
	/// </summary>
	public override void SetShow (){
		base.SetShow ();
		this.renderer.enabled = true;
		sprite.color = showColor;
	}
	
	public override void TweenOver (){
		base.TweenOver ();
		// For example, hiding to a hideColor with alpha 0 disables the renderer, and a later Show
		// re-enables it before fading in.
		if(sprite.color.a == 0){
			this.renderer.enabled = false;
		}else{
			this.renderer.enabled = true; 
		}
	}

}
