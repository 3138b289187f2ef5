// Helpers that put scene and prefab objects together in code, as the Unity editor would have saved them.
// Art and sound are blank placeholders: a sprite keeps a name, a sound a clip name and a length.
using System;
using UnityEngine;

static class Build {
	public static GameObject Go(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0) {
		var go = new GameObject(name);
		if (parent != null) {
			go.transform.parent = parent.transform;
			go.transform.localRotation = Quaternion.identity;
			go.transform.localScale = Vector3.one;
		}
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static T Add<T>(this GameObject go, Action<T> set = null) where T : Component {
		var c = go.AddComponent<T>();
		set?.Invoke(c);
		return c;
	}

	public static BoxCollider Box(this GameObject go, float w, float h, float d, bool trigger = false, float cy = 0, float cz = 0) =>
		go.Add<BoxCollider>(b => { b.size = new Vector3(w, h, d); b.isTrigger = trigger; b.center = new Vector3(0, cy, cz); });

	public static tk2dSprite Sprite(GameObject parent, string name, float x = 0, float y = 0, string sprite = null) {
		var go = Go(name, parent, x, y);
		go.Add<Renderer>();
		return go.Add<tk2dSprite>(s => s.spriteName = sprite ?? name);
	}

	public static tk2dButton Button(GameObject parent, string name, float x, float y, float w = 100, float h = 50) {
		var sprite = Sprite(parent, name, x, y);
		sprite.gameObject.Box(w, h, 1);
		return sprite.gameObject.Add<tk2dButton>();
	}

	public static tk2dTextMesh Text(GameObject parent, string name, float x, float y, string text = "") =>
		Go(name, parent, x, y).Add<tk2dTextMesh>(t => t.text = text);

	public static AudioSource Sound(this GameObject go, string clip, float length, bool loop = false, bool playOnAwake = false) =>
		go.Add<AudioSource>(a => { a.clip = clip; a.length = length; a.loop = loop; a.playOnAwake = playOnAwake; });

	public static Camera Ortho(this GameObject go) => go.Add<Camera>(c => c.orthographic = true);

	/// <summary>A prefab whose object lives only as long as DestoryByTime gives it.</summary>
	public static GameObject Effect(string name, float life = 1) => Engine.Template(() => {
		var go = Go(name);
		go.Add<ParticleSystem>();
		go.Add<DestoryByTime>(d => d.useTime = life);
		return go;
	});
}
