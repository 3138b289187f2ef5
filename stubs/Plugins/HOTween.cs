// Stand-in for HOTween: HOTween.To tweens fields or properties of a component by name (Vector3 and
// Color values) over time, with ease, delay, update type and a callback when complete.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween {
	public enum EaseType { Linear, EaseInQuad, EaseOutQuad }
	public enum UpdateType { Update, TimeScaleIndependentUpdate }

	public class TweenDelegate {
		public delegate void TweenCallback();
	}

	public class TweenParms {
		internal readonly List<(string name, object value, bool relative)> props = new List<(string, object, bool)>();
		internal EaseType ease = EaseType.EaseOutQuad;
		internal float delay;
		internal UpdateType update;
		internal TweenDelegate.TweenCallback onComplete;
		public TweenParms Prop(string propName, object endValue, bool isRelative = false) { props.Add((propName, endValue, isRelative)); return this; }
		public TweenParms Ease(EaseType easeType) { ease = easeType; return this; }
		public TweenParms Delay(float delay) { this.delay = delay; return this; }
		public TweenParms UpdateType(UpdateType updateType) { update = updateType; return this; }
		public TweenParms OnComplete(TweenDelegate.TweenCallback function) { onComplete = function; return this; }
	}

	public static class HOTween {
		/// <summary>The tween runs on the target component's object.</summary>
		public static void To(object target, float duration, TweenParms parms) {
			// Unlike HOTween, whose To returns the Tweener it creates, this one returns nothing,
			// so a caller has no handle on the tween.
			var tweener = ((Component)target).gameObject.AddComponent<Tweener>();
			tweener.target = target; tweener.duration = duration; tweener.parms = parms;
		}
	}

	class Tweener : MonoBehaviour {
		internal object target;
		internal float duration;
		internal TweenParms parms;
		float elapsed;
		object[] from;

		void Update() {
			if (parms == null) { Destroy(this); return; }
			// A time-scale-independent tween adds a fixed 0.02 each frame here, not the real time
			// that has passed.
			elapsed += parms.update == Holoville.HOTween.UpdateType.TimeScaleIndependentUpdate ? 0.02f : Time.deltaTime;
			if (elapsed < parms.delay) return;
			if (from == null) from = parms.props.ConvertAll(p => Get(p.name)).ToArray();
			float t = duration <= 0 ? 1 : Math.Min((elapsed - parms.delay) / duration, 1);
			float e = parms.ease == EaseType.Linear ? t : parms.ease == EaseType.EaseInQuad ? t * t : t * (2 - t);
			for (int i = 0; i < from.Length; i++) {
				var (name, value, relative) = parms.props[i];
				if (from[i] is Vector3 v) Set(name, v + ((relative ? v + (Vector3)value : (Vector3)value) - v) * e);
				else if (from[i] is Color c) Set(name, Color.Lerp(c, (Color)value, e));
			}
			if (t < 1) return;
			var complete = parms.onComplete;
			parms = null;
			Destroy(this);
			complete?.Invoke();
		}
		object Get(string name) {
			var type = target.GetType();
			return type.GetField(name) is FieldInfo f ? f.GetValue(target) : type.GetProperty(name)?.GetValue(target);
		}
		void Set(string name, object value) {
			var type = target.GetType();
			if (type.GetField(name) is FieldInfo f) f.SetValue(target, value); else type.GetProperty(name)?.SetValue(target, value);
		}
	}
}

namespace Holoville.HOTween.Plugins {
	/// <summary>Keeps the namespace that src/ imports; no plugin is called.</summary>
	static class Placeholder { }
}
