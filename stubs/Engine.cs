// Stand-in for the Unity engine's player loop: the host-facing side that player/ drives. It holds the
// live objects, the registered scenes and prefabs, copies prefabs as Instantiate does, and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// Stub of the engine's loop, driven by Player. Scenes and prefabs are registered as builder
	/// functions, Frame runs one tick, and Clone copies prefabs as Instantiate does.
	/// </summary>
	public static class Engine {
		internal static readonly List<GameObject> live = new List<GameObject>();
		internal static readonly List<Object> destroying = new List<Object>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
		static readonly Dictionary<string, GameObject> built = new Dictionary<string, GameObject>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static int templating;
		internal static bool loading;
		internal static string pendingLevel;
		/// <summary>Layer names by number, as the project's settings give them.</summary>
		public static readonly string[] layers = new string[32];
		/// <summary>Set by Application.Quit.</summary>
		public static bool quit;
		/// <summary>A coroutine waits on a download: the host lets real time pass meanwhile.</summary>
		public static bool downloading => coroutines.Any(c => c.routine.Current is WWW w && !w.isDone);

		internal class Invocation { public MonoBehaviour owner; public string method; public float due, rate; }
		internal class Coroutine { public MonoBehaviour owner; public IEnumerator routine; }

		/// <summary>Registers a scene: build makes its objects, which wake once all of them exist.</summary>
		public static void Scene(string name, Action build) => scenes[name] = build;
		/// <summary>Registers a prefab under its Resources path; it is built once, on first load.</summary>
		public static void Prefab(string path, Func<GameObject> build) => prefabs[path] = build;
		/// <summary>Builds objects that are not live: a prefab, to be copied by Instantiate.</summary>
		public static GameObject Template(Func<GameObject> build) {
			templating++;
			try { return build(); } finally { templating--; }
		}
		internal static GameObject Load(string path) {
			if (!built.TryGetValue(path, out var go) && prefabs.TryGetValue(path, out var build))
				built[path] = go = Template(build);
			return go;
		}
		internal static void Register(GameObject go) {
			if (templating > 0) go.template = true; else live.Add(go);
		}

		/// <summary>Destroys every object of the old scene and builds the new one.</summary>
		public static void LoadScene(string name) {
			if (!scenes.TryGetValue(name, out var build)) { Debug.Log($"Level '{name}' couldn't be loaded because it has not been added to the build settings."); return; }
			foreach (var go in live.ToArray()) if (go.transform.parent == null) DestroyTree(go);
			live.Clear(); invokes.Clear(); coroutines.Clear(); destroying.Clear();
			Application.loadedLevelName = name;
			loading = true;
			try { build(); } finally { loading = false; }
			foreach (var go in live.ToArray()) if (go.transform.parent == null) AwakeAll(go);
		}

		/// <summary>One frame of 0.02 s.</summary>
		public static void Frame() {
			Time.Advance();
			Input.BeginFrame();
			for (int pass = 0; pass < 8; pass++) {
				var fresh = Behaviours().Where(b => !b.started).ToList();
				if (fresh.Count == 0) break;
				foreach (var b in fresh) if (!b.started && Runs(b)) { b.started = true; Call(b, "Start"); }
			}
			if (Time.timeScale > 0) {
				// Every frame here runs FixedUpdate exactly once with the fixed step. Unity may
				// run it several times, or not at all, in a frame, depending on the time that has
				// passed.
				Each("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
			}
			Each("Update");
			RunInvokes();
			foreach (var co in coroutines.ToArray())
				if (!(co.routine.Current is WWW w) || w.isDone) if (!Step(co)) coroutines.Remove(co);
			var cam = Camera.main;
			if (cam) foreach (var go in live.ToArray())
				if (go.activeInHierarchy && go.renderer is Renderer r && r.enabled && cam.Sees(go.transform.position)) go.SendMessage("OnWillRenderObject");
			foreach (var obj in destroying.ToArray()) {
				if (obj is GameObject go) DestroyTree(go);
				else if (obj is Component c) { Tell(c, "OnDestroy"); c.destroyed = true; c.gameObject.components.Remove(c); }
			}
			destroying.Clear();
			live.RemoveAll(g => g.destroyed);
			if (pendingLevel != null) { var level = pendingLevel; pendingLevel = null; LoadScene(level); }
			Input.EndFrame();
		}

		static bool Runs(MonoBehaviour b) => b.enabled && !b.Gone && b.gameObject.activeInHierarchy;
		static List<MonoBehaviour> Behaviours() {
			var all = new List<MonoBehaviour>();
			foreach (var go in live.ToArray())
				if (!go.destroyed && go.activeInHierarchy) foreach (var c in go.components) if (c is MonoBehaviour b && b.awoken && b.enabled) all.Add(b);
			return all;
		}
		static void Each(string message) {
			foreach (var b in Behaviours()) if (b.started && Runs(b)) Call(b, message);
		}
		static void RunInvokes() {
			foreach (var inv in invokes.OrderBy(i => i.due).ToArray()) {
				while (invokes.Contains(inv) && inv.due <= Time.time) {
					if (inv.owner.Gone) { invokes.Remove(inv); break; }
					if (inv.rate < 0) invokes.Remove(inv); else inv.due += Math.Max(inv.rate, 0.001f);
					Call(inv.owner, inv.method);
				}
			}
		}
		/// <summary>Runs a coroutine to its next yield; false once it has ended.</summary>
		internal static bool Step(Coroutine co) {
			if (co.owner.Gone) return false;
			try { return co.routine.MoveNext(); } catch (Exception e) { Report(co.owner, "coroutine", e); return false; }
		}

		/// <summary>Wakes every object of the hierarchy as it stood when the waking began.</summary>
		internal static void AwakeAll(GameObject root) {
			var all = new List<GameObject>();
			void Collect(Transform t) { all.Add(t.gameObject); foreach (var child in t.children) Collect(child); }
			Collect(root.transform);
			foreach (var go in all)
				if (go.live && go.activeInHierarchy) foreach (var c in go.components.ToArray()) if (!c.awoken) c.Wake();
		}
		static void DestroyTree(GameObject go) {
			if (go.destroyed) return;
			foreach (var c in go.components.ToArray()) Tell(c, "OnDestroy");
			go.destroyed = true;
			foreach (var child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
		}
		static void Tell(Component c, string message) { if (c is MonoBehaviour b && b.awoken) Call(b, message); }

		/// <summary>Calls a message by name, public or not, as Unity does; an exception is logged and play goes on.</summary>
		internal static void Call(MonoBehaviour target, string message, object value = null) {
			var type = target.GetType();
			if (!methods.TryGetValue((type, message), out var m)) {
				for (var t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == message && x.GetParameters().Length <= 1);
				methods[(type, message)] = m;
			}
			if (m == null) return;
			try { m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value }); }
			catch (TargetInvocationException e) { Report(target, message, e.InnerException); }
		}
		static void Report(MonoBehaviour target, string message, Exception e) =>
			Debug.Log($"{e.GetType().Name}: {e.Message}\n  at {target.GetType().Name}.{message} {e.StackTrace?.Split('\n')[0].Trim()}");

		/// <summary>Instantiate: copies the whole hierarchy, points references inside it at the copies, then wakes it.</summary>
		internal static GameObject Clone(GameObject original, Vector3? position = null, Quaternion? rotation = null) {
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<(Component, Component)>();
			var copy = CopyTree(original, null, map, pairs);
			if (position.HasValue) { copy.transform.position = position.Value; copy.transform.rotation = rotation.Value; }
			foreach (var (from, to) in pairs)
				for (var t = from.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
						if (!f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType) && f.FieldType != typeof(ArrayList))
							f.SetValue(to, Map(f.GetValue(from), map));
			copy.name = original.name + "(Clone)";
			if (!loading) AwakeAll(copy);
			return copy;
		}
		static GameObject CopyTree(GameObject from, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs) {
			var to = new GameObject(from.name) { tag = from.tag, layer = from.layer };
			to.activeSelf = from.activeSelf;
			Transform a = from.transform, b = to.transform;
			b.localPosition = a.localPosition; b.localRotation = a.localRotation; b.localScale = a.localScale;
			if (parent != null) b.Attach(parent);
			map[from] = to; map[a] = b;
			foreach (var c in from.components)
				if (!(c is Transform) && !c.destroyed) {
					var n = (Component)Activator.CreateInstance(c.GetType(), true);
					n.go = to; to.components.Add(n); map[c] = n; pairs.Add((c, n));
				}
			foreach (var child in a.children) CopyTree(child.gameObject, b, map, pairs);
			return to;
		}
		static object Map(object value, Dictionary<object, object> map) {
			if (value == null) return null;
			if (map.TryGetValue(value, out var mapped)) return mapped;
			if (value is Array array) {
				var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(Map(array.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType) {
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (var e in list) copy.Add(Map(e, map));
				return copy;
			}
			return value;
		}
	}
}
