// Stand-in for the Unity engine's physics, plainly: rigidbodies integrated each fixed step (angular
// acceleration is torque / mass), box colliders as the one shape for trigger messages, and wheels that
// stand on solid boxes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	/// <summary>
	/// Only three of Unity's flags are declared, with Unity's values. The position freezes and the
	/// Y-rotation freeze are missing.
	/// </summary>
	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezeRotationX = 16, FreezeRotationZ = 64 }

	public class Rigidbody : Component {
		/// <summary>
		/// centerOfMass is never read when bodies are moved here, while Unity computes it from the
		/// colliders and turns the body about it.
		/// </summary>
		public Vector3 velocity, centerOfMass;
		public float mass = 1, drag, angularDrag = 0.05f;
		public bool isKinematic, useGravity = true;
		public RigidbodyConstraints constraints;
		internal Vector3 angularVelocity, force, torque;
		public void AddForce(Vector3 f) => force += f;
		public void AddForce(float x, float y, float z) => force += new Vector3(x, y, z);
		public void AddRelativeTorque(float x, float y, float z) => torque += transform.rotation * new Vector3(x, y, z);
	}

	/// <summary>
	/// This class is empty, and stepping never sends collision messages. Unity fills in contacts
	/// and relative velocity and sends OnCollisionEnter, Stay and Exit for solid contacts.
	/// </summary>
	public class Collision { }

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
		/// <summary>The rigidbody on this object or the nearest parent.</summary>
		internal Rigidbody body {
			get { for (var t = transform; t != null; t = t.parent) if (t.gameObject.rigidbody is Rigidbody r) return r; return null; }
		}
	}

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = Vector3.one;
		/// <summary>The world box around the collider's eight corners.</summary>
		internal (Vector3 min, Vector3 max) Bounds() {
			Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
			for (int i = 0; i < 8; i++) {
				var p = transform.TransformPoint(center + Vector3.Scale(size / 2, new Vector3((i & 1) * 2 - 1, (i & 2) - 1, (i & 4) / 2 - 1)));
				min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
				max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
			}
			return (min, max);
		}
	}

	public class WheelCollider : Collider {
		public Vector3 center;
		public float radius = 0.5f;
		public float brakeTorque, motorTorque, steerAngle;
		/// <summary>The wheel is within its radius above a solid box of another body.</summary>
		public bool isGrounded => Gap() is float;
		internal float? Gap() {
			var p = transform.TransformPoint(center);
			var own = body;
			foreach (var box in Physics.Colliders<BoxCollider>()) {
				if (box.isTrigger || own != null && box.body == own) continue;
				var (min, max) = box.Bounds();
				float gap = p.y - max.y;
				if (p.x >= min.x && p.x <= max.x && p.z >= min.z && p.z <= max.z && gap >= -radius && gap <= radius + 0.01f) return gap;
			}
			return null;
		}
	}

	public struct LayerMask {
		public static string LayerToName(int layer) => Engine.layers[layer] ?? "";
	}

	public static class Physics {
		/// <summary>
		/// Pairs are only ever added here. Unity's IgnoreLayerCollision takes a third ignore
		/// argument that can make two layers collide again.
		/// </summary>
		static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
		static Dictionary<(int, int), (BoxCollider, BoxCollider)> touching = new Dictionary<(int, int), (BoxCollider, BoxCollider)>();

		/// <summary>Part of the project's settings: the two layers never meet.</summary>
		public static void IgnoreLayerCollision(int layer1, int layer2) { ignored.Add((layer1, layer2)); ignored.Add((layer2, layer1)); }

		internal static IEnumerable<T> Colliders<T>() where T : Collider =>
			Engine.live.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).Where(c => c.enabled && !c.destroyed);

		internal static void Step(float dt) {
			foreach (var go in Engine.live.ToArray())
				if (!go.destroyed && go.activeInHierarchy && go.rigidbody is Rigidbody rb) Move(rb, dt);
			var boxes = Colliders<BoxCollider>().Select(c => (c, c.body, c.Bounds())).ToList();
			var now = new Dictionary<(int, int), (BoxCollider, BoxCollider)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++) {
					var (a, ra, ba) = boxes[i]; var (b, rb, bb) = boxes[j];
					if (!a.isTrigger && !b.isTrigger || ra == null && rb == null || ra == rb || ignored.Contains((a.gameObject.layer, b.gameObject.layer))) continue;
					if (ba.min.x <= bb.max.x && bb.min.x <= ba.max.x && ba.min.y <= bb.max.y && bb.min.y <= ba.max.y && ba.min.z <= bb.max.z && bb.min.z <= ba.max.z)
						now[(a.id, b.id)] = (a, b);
				}
			var before = touching;
			touching = now;
			// Only Enter and Exit are sent, on the step a pair starts or stops overlapping. This
			// stub sends no OnTriggerStay, unlike Unity, which sends it each step the pair
			// overlaps.
			foreach (var pair in now) if (!before.ContainsKey(pair.Key)) Tell(pair.Value, "OnTriggerEnter");
			foreach (var pair in before)
				if (!now.ContainsKey(pair.Key) && pair.Value.Item1 && pair.Value.Item2 && pair.Value.Item1.enabled && pair.Value.Item2.enabled) Tell(pair.Value, "OnTriggerExit");
		}
		/// <summary>Sent to both colliders' objects, the trigger's first, and to each one's rigidbody object when that is a parent.</summary>
		static void Tell((BoxCollider a, BoxCollider b) pair, string message) {
			if (!pair.a.isTrigger) pair = (pair.b, pair.a);
			foreach (var (self, other) in new[] { (pair.a, pair.b), (pair.b, pair.a) }) {
				if (!self || !other) continue;
				self.gameObject.SendMessage(message, other);
				var body = self.body;
				if (body && body.gameObject != self.gameObject) body.gameObject.SendMessage(message, other);
			}
		}

		static void Move(Rigidbody rb, float dt) {
			var force = rb.force; var torque = rb.torque;
			rb.force = rb.torque = Vector3.zero;
			if (rb.isKinematic) return;
			var t = rb.transform;
			var v = rb.velocity + force * (dt / rb.mass);
			// Gravity is a fixed 9.81 downward here, while Unity uses Physics.gravity, which
			// scripts can change.
			if (rb.useGravity) v.y -= 9.81f * dt;
			v *= 1 / (1 + rb.drag * dt);
			var w = (rb.angularVelocity + torque * (dt / rb.mass)) * (1 / (1 + rb.angularDrag * dt));
			if ((rb.constraints & RigidbodyConstraints.FreezeRotationX) != 0) w.x = 0;
			if ((rb.constraints & RigidbodyConstraints.FreezeRotationZ) != 0) w.z = 0;
			float lift = 0, turn = 0;
			foreach (var wheel in Colliders<WheelCollider>().Where(c => c.body == rb).ToList()) {
				if (!(wheel.Gap() is float gap)) continue;
				if (v.y < 0) v.y = 0;
				lift = Math.Max(lift, wheel.radius - gap);
				v += t.forward * (wheel.motorTorque / rb.mass * dt);
				var flat = new Vector3(v.x, 0, v.z);
				float speed = flat.magnitude, cut = wheel.brakeTorque / rb.mass * dt;
				flat = speed > cut ? flat * ((speed - cut) / speed) : Vector3.zero;
				v = new Vector3(flat.x, v.y, flat.z);
				turn += wheel.steerAngle * Vector3.Dot(v, t.forward) * dt / 10;
			}
			rb.velocity = v; rb.angularVelocity = w;
			t.position += v * dt + Vector3.up * lift;
			if (w.magnitude > 0) t.rotation = Quaternion.AngleAxis(w.magnitude * dt * 57.29578f, w) * t.rotation;
			if (turn != 0) t.rotation = Quaternion.Euler(0, turn, 0) * t.rotation;
		}
	}
}
