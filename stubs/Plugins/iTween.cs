// Stand-in for iTween: each tween is an iTween component on the object it moves, working over time with
// the keys that src/ passes (not case-sensitive). It takes its start values once its delay is over; a
// new tween of the same kind then stops the running one, and one with nothing to move is a timer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear, easeInExpo, easeOutExpo, easeOutQuint, easeOutBack, easeInOutQuad }
	public enum LoopType { none, pingPong }

	string kind;
	Dictionary<string, object> args;
	float waited, elapsed;
	bool running, done;
	Vector3 from, to;

	public static Hashtable Hash(params object[] args) {
		var table = new Hashtable();
		// Pairs the arguments two at a time and drops a last one left without a value; iTween
		// itself logs an error and returns null for an odd count.
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}
	/// <summary>Readies iTween on an object; there is nothing to ready here.</summary>
	public static void Init(GameObject target) { }
	public static void MoveTo(GameObject target, Hashtable args) => Launch(target, "move", args);
	public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, "scale", args);
	public static void RotateTo(GameObject target, Hashtable args) => Launch(target, "rotate", args);
	public static void ShakePosition(GameObject target, Hashtable args) => Launch(target, "shake", args);
	public static void Stop(GameObject target) => StopWhere(target, t => true);
	public static void StopByName(GameObject target, string name) => StopWhere(target, t => t.Arg("name") as string == name);

	static void StopWhere(GameObject target, Func<iTween, bool> which) {
		foreach (var t in target.GetComponents<iTween>()) if (!t.done && which(t)) { t.done = true; Destroy(t); }
	}
	static void Launch(GameObject target, string kind, Hashtable args) {
		var tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args.Keys.Cast<object>().ToDictionary(k => k.ToString().ToLowerInvariant(), k => args[k]);
	}
	object Arg(string key) => args.TryGetValue(key, out var v) ? v : null;
	float Number(string key, float otherwise) => Arg(key) is object v ? Convert.ToSingle(v) : otherwise;

	void Update() {
		if (done) return;
		if (kind == null) { Destroy(this); return; }
		// Only time and delay set the pace here; iTween's speed key, which it accepts in place of
		// time, is ignored, so a tween given only a speed runs for the default 1 second.
		float step = Arg("ignoretimescale") is true ? 0.02f : Time.deltaTime, time = Number("time", 1);
		if (!running) {
			waited += step;
			if (waited < Number("delay", 0)) return;
			Begin();
			if (Number("delay", 0) > 0) return;
		}
		elapsed += step;
		float p = time <= 0 ? 1 : Math.Min(elapsed / time, 1);
		Apply(p);
		if (p < 1) return;
		if (Arg("looptype") is LoopType.pingPong) { (from, to) = (to, from); elapsed = 0; return; }
		done = true;
		Destroy(this);
		// Sends the bare message to this object; iTween's oncompletetarget and oncompleteparams
		// keys are not read here.
		if (Arg("oncomplete") is string message) gameObject.SendMessage(message);
	}

	bool Local => Arg("islocal") is true;
	void Begin() {
		running = true;
		StopWhere(gameObject, t => t != this && t.running && t.kind == kind);
		var tr = transform;
		from = kind == "scale" ? tr.localScale : kind == "rotate" ? (Local ? tr.localEulerAngles : tr.eulerAngles) : Local ? tr.localPosition : tr.position;
		to = Arg(kind == "scale" ? "scale" : kind == "rotate" ? "rotation" : "position") switch {
			Vector3 v => v,
			Transform t => t.position,
			_ => new Vector3(Number("x", from.x), Number("y", from.y), Number("z", from.z))
		};
	}

	void Apply(float p) {
		var tr = transform;
		if (kind == "shake") {
			var amount = new Vector3(Number("x", 0), Number("y", 0), Number("z", 0)) * (1 - p);
			Place(p < 1 ? from + new Vector3(UnityEngine.Random.Range(-amount.x, amount.x), UnityEngine.Random.Range(-amount.y, amount.y), UnityEngine.Random.Range(-amount.z, amount.z)) : from);
			return;
		}
		float e = Ease(p);
		if (kind == "scale") tr.localScale = from + (to - from) * e;
		else if (kind == "rotate") {
			var r = new Vector3(Turn(from.x, to.x, e), Turn(from.y, to.y, e), Turn(from.z, to.z, e));
			if (Local) tr.localEulerAngles = r; else tr.eulerAngles = r;
		} else {
			Place(from + (to - from) * e);
			if (Arg("looktarget") is GameObject look) tr.LookAt(look.transform);
			else if (Arg("looktarget") is Transform lookAt) tr.LookAt(lookAt);
		}
	}
	void Place(Vector3 p) { if (Local) transform.localPosition = p; else transform.position = p; }
	static float Turn(float a, float b, float e) => a + (((b - a) % 360 + 540) % 360 - 180) * e;

	float Ease(float p) {
		switch (Arg("easetype") is EaseType type ? type : EaseType.easeOutExpo) {
			case EaseType.linear: return p;
			case EaseType.easeInExpo: return p == 0 ? 0 : (float)Math.Pow(2, 10 * (p - 1));
			case EaseType.easeOutQuint: return 1 - (float)Math.Pow(1 - p, 5);
			case EaseType.easeOutBack: { float q = p - 1; return q * q * (2.70158f * q + 1.70158f) + 1; }
			case EaseType.easeInOutQuad: return p < 0.5f ? 2 * p * p : 1 - 2 * (1 - p) * (1 - p);
			default: return p == 1 ? 1 : 1 - (float)Math.Pow(2, -10 * p);
		}
	}
}
