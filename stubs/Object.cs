// Stand-in for the Unity engine's object model: Object (with Unity's null for destroyed objects),
// GameObject, Component, Behaviour and MonoBehaviour. Messages are called by name, as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		string objectName = "";
		internal bool destroyed;
		static int count;
		internal readonly int id = ++count;
		public virtual string name { get => objectName; set => objectName = value; }
		internal virtual bool Gone => destroyed;
		static bool Dead(Object o) => o is null || o.Gone;
		public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !Dead(o);
		public override bool Equals(object o) => o is Object u ? this == u : o is null && Gone;
		public override int GetHashCode() => base.GetHashCode();

		/// <summary>
		/// Only a GameObject can be passed here: a component throws an InvalidCastException in this
		/// stub, while Unity clones the component's object and returns the copy of that component.
		/// </summary>
		public static Object Instantiate(Object original) => Engine.Clone((GameObject)original);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone((GameObject)original, position, rotation);
		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj) { if (obj) Engine.destroying.Add(obj); }
		public static T[] FindObjectsOfType<T>() where T : Component {
			var found = new List<T>();
			foreach (var go in Engine.live.ToArray())
				if (go.activeInHierarchy) foreach (var c in go.components) if (c is T t) found.Add(t);
			return found.ToArray();
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool template;
		internal bool activeSelf = true;
		/// <summary>
		/// This is a plain field, so any tag string and any layer number are kept, while Unity's
		/// setters reject a tag that is not defined and a layer outside 0..31.
		/// </summary>
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; }
		public GameObject gameObject => this;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			transform.go = this;
			components.Add(transform);
			Engine.Register(this);
		}
		public bool active { get => activeSelf; set => SetActive(value); }
		public void SetActive(bool value) {
			activeSelf = value;
			if (value && activeInHierarchy) Engine.AwakeAll(this);
		}
		internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		internal bool live => !template && !destroyed;

		public T GetComponent<T>() where T : Component {
			foreach (var c in components) if (c is T t && !c.destroyed) return t;
			return null;
		}
		public T[] GetComponents<T>() where T : Component => components.FindAll(c => c is T && !c.destroyed).ConvertAll(c => (T)c).ToArray();
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		/// <summary>On a live object the new component wakes at once.</summary>
		public Component AddComponent(Type type) {
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			if (live && !Engine.loading && activeInHierarchy) c.Wake();
			return c;
		}
		/// <summary>Only active objects are found.</summary>
		public static GameObject Find(string name) {
			foreach (var go in Engine.live) if (!go.destroyed && go.name == name && go.activeInHierarchy) return go;
			return null;
		}
		public void SendMessage(string methodName, object value = null) {
			foreach (var c in components.ToArray()) if (c is MonoBehaviour mb) Engine.Call(mb, methodName, value);
		}
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Collider collider => GetComponent<Collider>();
		public Camera camera => GetComponent<Camera>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Renderer renderer => GetComponent<Renderer>();
	}

	public class Component : Object {
		internal GameObject go;
		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public override string name { get => go.name; set => go.name = value; }
		internal override bool Gone => destroyed || go.destroyed;
		public T GetComponent<T>() where T : Component => go.GetComponent<T>();
		public Rigidbody rigidbody => go.rigidbody;
		public Collider collider => go.collider;
		public Camera camera => go.camera;
		public AudioSource audio => go.audio;
		public Renderer renderer => go.renderer;
		internal bool awoken;
		/// <summary>What the component does when its object wakes (Awake, or play on awake).</summary>
		internal virtual void Wake() { awoken = true; }
	}

	public class Behaviour : Component {
		/// <summary>
		/// This is a plain field, so changing it calls no OnEnable or OnDisable, as Unity's enabled
		/// property does.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
		internal override void Wake() { base.Wake(); Engine.Call(this, "Awake"); }
		public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Time.time + time, rate = -1 });
		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Time.time + time, rate = repeatRate });
		public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
		/// <summary>Runs to its first yield at once.</summary>
		public void StartCoroutine(IEnumerator routine) {
			var co = new Engine.Coroutine { owner = this, routine = routine };
			if (Engine.Step(co)) Engine.coroutines.Add(co);
		}
		public static void print(object message) => Debug.Log(message);
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) { }
	}
}
