// Stand-in for the Unity engine (not the engine): objects, components and the shortcuts the scripts use.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		static int s_nextId;
		internal int m_id = ++s_nextId;
		internal bool m_destroyed;
		private string m_name;

		public virtual string name {
			get { return m_name; }
			set { m_name = value; }
		}

		static bool Alive(Object o) {
			return !ReferenceEquals(o, null) && !o.m_destroyed;
		}

		public static bool operator ==(Object a, Object b) {
			if(!Alive(a) || !Alive(b)) {
				return !Alive(a) && !Alive(b);
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals(object o) {
			return o is Object && this == (Object)o;
		}

		public override int GetHashCode() {
			return m_id;
		}

		/// <summary>
		/// This stub returns just the name; Unity's ToString adds the type in parentheses.
		/// </summary>
		public override string ToString() {
			return name;
		}

		/// <summary>A live copy of a prefab or live object, its components copied with their field values.</summary>
		public static Object Instantiate(Object original) {
			// In this stub, passing a component leaves source null and throws. Unity instead
			// clones the component's object and returns the copied component.
			GameObject source = original as GameObject;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.m_components.Clear();
			foreach(Component c in source.m_components) {
				Component cc = (Component)c.MemberwiseClone();
				cc.m_id = ++s_nextId;
				cc.gameObject = copy;
				if(cc is MonoBehaviour) {
					((MonoBehaviour)cc).m_started = false;
				}
				copy.m_components.Add(cc);
			}
			return copy;
		}

		/// <summary>Gone at the end of the frame.</summary>
		public static void Destroy(Object obj) {
			// In this stub, a destroyed component stays in its object's list, so GetComponent
			// still finds it and it still receives messages; Unity removes it.
			Engine.m_toDestroy.Add(obj);
		}

		public static void DestroyObject(Object obj) {
			Destroy(obj);
		}
	}

	public class GameObject : Object {
		internal List<Component> m_components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			AddComponent<Transform>();
			Engine.m_objects.Add(this);
		}

		public static GameObject Find(string name) {
			return Engine.m_objects.Find(o => o.name == name && !o.m_destroyed);
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			m_components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component {
			foreach(Component c in m_components) {
				if(c is T) {
					return (T)c;
				}
			}
			return null;
		}

		/// <summary>Calls the named method on every behaviour of this object, as a hosting page does.</summary>
		public void SendMessage(string methodName, object value) {
			foreach(Component c in m_components.ToArray()) {
				MethodInfo m = Engine.FindMethod(c.GetType(), methodName);
				// With no receiver this stub does nothing, while Unity's default logs an error.
				if(c is MonoBehaviour && null != m) {
					ParameterInfo[] ps = m.GetParameters();
					m.Invoke(c, ps.Length == 0 ? null : new object[] { Convert.ChangeType(value, ps[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture) });
				}
			}
		}

		public Transform transform { get { return GetComponent<Transform>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
	}

	public class Component : Object {
		public GameObject gameObject;

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		public Camera camera { get { return gameObject.camera; } }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool m_started;
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		public Quaternion localRotation = Quaternion.identity;

		public void Rotate(Vector3 eulerAngles) {
			localRotation = localRotation * Quaternion.Euler(eulerAngles);
		}
	}

	public class Renderer : Component {
		public bool enabled = true;

		internal bool m_visible;

		/// <summary>True when the last frame drawn showed the object.</summary>
		public bool isVisible {
			get {
				return m_visible;
			}
		}

		/// <summary>True while the object's position lies inside a camera's view.</summary>
		internal bool InView() {
			foreach(GameObject o in Engine.m_objects) {
				Camera cam = o.camera;
				if(!o.m_destroyed && null != cam) {
					// This stub tests only the position point, not the renderer's bounds as Unity
					// does.
					Vector3 p = cam.WorldToScreenPoint(transform.position);
					if(enabled && p.z > 0f && p.x >= 0f && p.x <= Screen.width && p.y >= 0f && p.y <= Screen.height) {
						return true;
					}
				}
			}
			return false;
		}
	}

	/// <summary>A plain perspective view along +z.</summary>
	public class Camera : Behaviour {
		public float fieldOfView = 60f;

		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 d = position - transform.position;
			float f = Screen.height / 2f / (float)Math.Tan(fieldOfView * Math.PI / 360.0);
			// This stub ignores the camera's rotation; Unity does not.
			return new Vector3(Screen.width / 2f + d.x / d.z * f, Screen.height / 2f + d.y / d.z * f, d.z);
		}
	}
}
