// Stand-in for the Unity engine (not the engine): bodies, box colliders and the plain physics step the scripts rely on.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Rigidbody : Component {
		public Vector3 velocity;
		public float mass = 1f;
		public bool useGravity = true;
		public bool isKinematic;
		internal Vector3 m_force;

		public void AddForce(Vector3 force) {
			m_force = m_force + force;
		}

		public void MovePosition(Vector3 position) {
			// Sets the position at once, unlike Unity, which moves the body to it during the next
			// physics step.
			transform.position = position;
		}
	}

	/// <summary>A box of size times the object's scale, centred on its position.</summary>
	public class Collider : Component {
		public bool isTrigger;
		public Vector3 size = new Vector3(1f, 1f, 1f);

		internal float Min(int axis) {
			return transform.position[axis] - size[axis] * transform.localScale[axis] / 2f;
		}

		internal float Max(int axis) {
			return transform.position[axis] + size[axis] * transform.localScale[axis] / 2f;
		}

		internal bool Overlaps(Collider other, float skin) {
			for(int axis = 0; axis < 3; axis++) {
				if(Min(axis) >= other.Max(axis) + skin || other.Min(axis) >= Max(axis) + skin) {
					return false;
				}
			}
			return true;
		}
	}

	public class Collision {
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public static class Physics {
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		const float Skin = 0.001f;
		static HashSet<long> s_touching = new HashSet<long>();

		internal static void Reset() {
			s_touching.Clear();
		}

		/// <summary>Moves the bodies, rests falling ones on solid colliders that have no body, then sends the contact messages.</summary>
		internal static void Step(float dt) {
			List<Collider> colliders = new List<Collider>();
			foreach(GameObject o in Engine.m_objects) {
				if(null != o.collider) {
					colliders.Add(o.collider);
				}
			}
			foreach(GameObject o in Engine.m_objects.ToArray()) {
				Rigidbody rb = o.rigidbody;
				if(null == rb) {
					continue;
				}
				if(!rb.isKinematic) {
					rb.velocity = rb.velocity + rb.m_force * (dt / rb.mass) + (rb.useGravity ? gravity * dt : new Vector3());
					for(int axis = 0; axis < 3; axis++) {
						Move(rb, axis, dt, colliders);
					}
				}
				rb.m_force = new Vector3();
			}
			for(int i = 0; i < colliders.Count; i++) {
				for(int j = i + 1; j < colliders.Count; j++) {
					Contact(colliders[i], colliders[j]);
				}
			}
		}

		static void Move(Rigidbody rb, int axis, float dt, List<Collider> colliders) {
			if(rb.velocity[axis] == 0f) {
				return;
			}
			Transform t = rb.transform;
			Vector3 p = t.position;
			p[axis] += rb.velocity[axis] * dt;
			t.position = p;
			Collider mine = rb.collider;
			if(null == mine || mine.isTrigger) {
				return;
			}
			foreach(Collider c in colliders) {
				// Only solid colliders with no body stop a moving body here, so it passes through
				// any collider that has a body, kinematic or not, unlike Unity, where other bodies
				// block it too.
				if(c != mine && !c.isTrigger && null == c.rigidbody && mine.Overlaps(c, 0f)) {
					float half = mine.size[axis] * t.localScale[axis] / 2f;
					p[axis] = rb.velocity[axis] > 0f ? c.Min(axis) - half : c.Max(axis) + half;
					t.position = p;
					Vector3 v = rb.velocity;
					v[axis] = 0f;
					rb.velocity = v;
				}
			}
		}

		static void Contact(Collider a, Collider b) {
			long key = ((long)a.m_id << 32) | (uint)b.m_id;
			bool touching = a.Overlaps(b, Skin);
			bool trigger = a.isTrigger || b.isTrigger;
			if(touching && s_touching.Add(key)) {
				if(trigger) {
					Engine.Send(a.gameObject, "OnTriggerEnter", b);
					Engine.Send(b.gameObject, "OnTriggerEnter", a);
				} else {
					Engine.Send(a.gameObject, "OnCollisionEnter", new Collision { collider = b });
					Engine.Send(b.gameObject, "OnCollisionEnter", new Collision { collider = a });
				}
			} else if(!touching && s_touching.Remove(key) && !trigger) {
				Engine.Send(a.gameObject, "OnCollisionExit", new Collision { collider = b });
				Engine.Send(b.gameObject, "OnCollisionExit", new Collision { collider = a });
			}
		}
	}
}
