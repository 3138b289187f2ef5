/*
 * Shows and hides an element by tweening its local scale with HOTween between showScale and
 * hideScale, using UITween's timing and easing. The base calls set isTweening and TweenOver clears
 * it; SetShow and SetHide jump straight to the end scale.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class UIScaleTween : UITween {
	public Vector3 showScale;
	public Vector3 hideScale;
	public bool hideScaleFromNow;
	public bool isRelated = false;
	void Awake () {
		// With hideScaleFromNow set, the scale placed in the scene becomes the hidden scale,
		// captured before SetHide applies it.
		if(hideScaleFromNow) hideScale = transform.localScale;
		if(hideAtFirst) SetHide();
	}

	public override void Show () {
		base.Show ();
		// isRelated is passed as HOTween's relative flag, so the target scale is added to the
		// current one instead of replacing it.
		HOTween.To(transform,tweenShowTime,
			new TweenParms()
			.Prop("localScale",showScale,isRelated)
			.Ease(ShowEaseType)
			.Delay(showDelayTime)
			.UpdateType(updateType)
			.OnComplete(TweenOver)
			);
	}
	
	public override void Hide (){	
		base.Hide ();
		HOTween.To(transform,tweenHideTime,
			new TweenParms()
			.Prop("localScale",hideScale,isRelated)
			.Ease(HideEaseType)
			.Delay(hideDelayTime)
			.UpdateType(updateType)
			.OnComplete(TweenOver)
			);
	}

	public override void SetHide ()
	{
		base.SetHide ();
		transform.localScale = hideScale;
	}

	public override void SetShow ()
	{
		base.SetShow ();
		transform.localScale = showScale;
	}
}
