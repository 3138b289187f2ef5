// Stand-in for the Unity engine's camera, rendering, sound and effect components. Nothing is drawn or
// heard: a renderer that the main camera sees gets OnWillRenderObject, and AudioSource.Play logs a line.
using System;

namespace UnityEngine {
	public class Camera : Behaviour {
		public bool orthographic;
		public float orthographicSize = 240;
		public float fieldOfView = 60;

		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main {
			get {
				foreach (var go in Engine.live)
					if (!go.destroyed && go.tag == "MainCamera" && go.activeInHierarchy && go.camera is Camera c && c.enabled) return c;
				return null;
			}
		}
		/// <summary>Screen pixels per world unit at a depth.</summary>
		float PixelsPerUnit(float depth) => Screen.height / 2f / (orthographic ? orthographicSize : depth * (float)Math.Tan(fieldOfView * Math.PI / 360));
		public Vector3 WorldToScreenPoint(Vector3 position) {
			var c = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float k = PixelsPerUnit(c.z);
			return new Vector3(Screen.width / 2f + c.x * k, Screen.height / 2f + c.y * k, c.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 position) {
			float k = PixelsPerUnit(position.z);
			var c = new Vector3((position.x - Screen.width / 2f) / k, (position.y - Screen.height / 2f) / k, position.z);
			return transform.position + transform.rotation * c;
		}
		internal bool Sees(Vector3 position) {
			var s = WorldToScreenPoint(position);
			return s.z > 0 && s.x >= 0 && s.x <= Screen.width && s.y >= 0 && s.y <= Screen.height;
		}
	}

	public class Texture2D : Object {
		public int width, height;
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { this.width = width; this.height = height; }
	}
	public enum TextureFormat { RGB24 }
	public class Shader : Object { }

	public class Material : Object {
		public Color color = Color.white;
		public Texture2D mainTexture;
		public Material() { }
		public Material(Material source) { name = source.name; color = source.color; mainTexture = source.mainTexture; }
	}

	public static class RenderSettings {
		public static Material skybox;
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material sharedMaterial;
		bool own;
		/// <summary>The renderer's own copy of its material, made on first use as in Unity.</summary>
		public Material material {
			get {
				if (!own) { sharedMaterial = sharedMaterial == null ? new Material() : new Material(sharedMaterial); own = true; }
				return sharedMaterial;
			}
		}
	}

	public class AudioSource : Behaviour {
		public string clip = "";
		public float length = 1;
		public bool loop, playOnAwake = true;
		public float volume = 1, pitch = 1;
		float startedAt = -1;
		/// <summary>Until the clip's length has run out in real time, or for ever when it loops.</summary>
		public bool isPlaying => startedAt >= 0 && (loop || Time.realtime - startedAt < length);
		public void Play() { startedAt = Time.realtime; Debug.Log("AudioSource.Play " + clip); }
		public void Stop() => startedAt = -1;
		public void Pause() => startedAt = -1;
		internal override void Wake() { base.Wake(); if (playOnAwake && enabled) Play(); }
	}

	public class AudioListener : Behaviour { }

	public class ParticleSystem : Component {
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		/// <summary>No particles are simulated, so there are none to remove.</summary>
		public void Clear() { }
	}

	public class ParticleEmitter : Component {
		public bool emit = true;
	}
}
