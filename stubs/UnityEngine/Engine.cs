// Stand-in for the Unity engine (not the engine). Engine is the marked class through which a host builds a
// scene, registers prefabs, feeds input, runs frames and reads the screen; the rest are the engine's statics.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	/// <summary>Host side of the stand-in: not part of the engine's scripting API.</summary>
	public static class Engine {
		internal static List<GameObject> m_objects = new List<GameObject>();
		internal static List<Object> m_toDestroy = new List<Object>();
		internal static Dictionary<string, GameObject> m_prefabs = new Dictionary<string, GameObject>();
		internal static string m_click;

		/// <summary>Where Debug.Log lines go.</summary>
		public static Action<string> Log = Console.WriteLine;
		/// <summary>The level Application.LoadLevel asked for in the last frame, for the host to load.</summary>
		public static string LevelToLoad;
		/// <summary>Real seconds a frame takes; Reset sets it back to one fixed step.</summary>
		public static float FrameTime;
		static float m_fixedDue;
		/// <summary>What the last frame's OnGUI showed.</summary>
		public static List<string> ScreenLines = new List<string>();

		/// <summary>Empties the scene and starts time and input anew; Random is seeded so a run repeats.</summary>
		public static void Reset(int seed) {
			m_objects.Clear();
			m_toDestroy.Clear();
			m_prefabs.Clear();
			ScreenLines.Clear();
			Physics.Reset();
			Input.Reset();
			Random.s_random = new System.Random(seed);
			Time.time = 0f;
			Time.timeScale = 1f;
			FrameTime = Time.fixedDeltaTime;
			m_fixedDue = 0f;
			LevelToLoad = null;
			m_click = null;
		}

		/// <summary>Takes the object out of the scene and keeps it for Resources.Load under its name.</summary>
		public static void RegisterPrefab(GameObject prefab) {
			m_objects.Remove(prefab);
			m_prefabs[prefab.name] = prefab;
		}

		/// <summary>The on-screen button with this text (line breaks as spaces) is pressed in the next frame.</summary>
		public static void Click(string text) {
			m_click = text;
		}

		public static void Frame() {
			float frameDelta = FrameTime * Time.timeScale;
			// Fixed steps run as scaled time builds up, so a frame may have none, one or several.
			Time.deltaTime = Time.fixedDeltaTime;
			for(m_fixedDue += frameDelta; m_fixedDue >= Time.fixedDeltaTime * 0.999f; m_fixedDue -= Time.fixedDeltaTime) {
				SendAll("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
			}
			Time.deltaTime = frameDelta;
			SendAll("Update");
			// OnGUI runs once to lay out, then once to draw and take the click.
			string click = m_click;
			m_click = null;
			Event.current.type = EventType.Layout;
			SendAll("OnGUI");
			ScreenLines.Clear();
			m_click = click;
			Event.current.type = EventType.Repaint;
			SendAll("OnGUI");
			m_click = null;
			Time.time += Time.deltaTime;
			foreach(Object o in m_toDestroy) {
				GameObject go = o as GameObject;
				if(null != go) {
					m_objects.Remove(go);
					go.m_components.ForEach(c => c.m_destroyed = true);
				}
				o.m_destroyed = true;
			}
			m_toDestroy.Clear();
			// The frame is drawn: until the next one, isVisible tells what this one showed.
			foreach(GameObject o in m_objects) {
				if(null != o.renderer) {
					o.renderer.m_visible = o.renderer.InView();
				}
			}
			Input.EndFrame();
		}

		static void SendAll(string message) {
			foreach(GameObject o in m_objects.ToArray()) {
				foreach(Component c in o.m_components.ToArray()) {
					MonoBehaviour b = c as MonoBehaviour;
					// Start comes before a script's first FixedUpdate or Update; OnGUI waits for it.
					if(null != b && b.enabled && !b.m_started && message != "OnGUI") {
						b.m_started = true;
						Invoke(b, "Start", null);
					}
				}
				Send(o, message, null);
			}
		}

		internal static void Send(GameObject o, string message, object arg) {
			foreach(Component c in o.m_components.ToArray()) {
				MonoBehaviour b = c as MonoBehaviour;
				if(null != b && b.enabled && (b.m_started || message != "OnGUI")) {
					Invoke(b, message, arg);
				}
			}
		}

		static void Invoke(MonoBehaviour b, string message, object arg) {
			MethodInfo m = FindMethod(b.GetType(), message);
			if(null != m) {
				m.Invoke(b, m.GetParameters().Length == 0 ? null : new object[] { arg });
			}
		}

		/// <summary>The method of that name, private ones and those a base class declares included.</summary>
		internal static MethodInfo FindMethod(Type type, string name) {
			for(; null != type; type = type.BaseType) {
				foreach(MethodInfo m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if(m.Name == name && m.GetParameters().Length <= 1) {
						return m;
					}
				}
			}
			return null;
		}
	}

	public static class Time {
		public static float deltaTime = 0.02f;
		public static float fixedDeltaTime = 0.02f;
		public static float time;
		public static float timeScale = 1f;
	}

	public static class Input {
		static HashSet<KeyCode> s_keys = new HashSet<KeyCode>(), s_keysDown = new HashSet<KeyCode>();
		static bool[] s_buttons = new bool[3], s_buttonsDown = new bool[3], s_buttonsUp = new bool[3];
		public static Vector3 mousePosition;

		internal static void Reset() {
			s_keys.Clear();
			s_buttons = new bool[3];
			EndFrame();
			mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
		}

		internal static void EndFrame() {
			s_keysDown.Clear();
			s_buttonsDown = new bool[3];
			s_buttonsUp = new bool[3];
		}

		/// <summary>Host side: presses or releases a key; GetKeyDown is true in the next frame only.</summary>
		public static void SetKey(KeyCode key, bool down) {
			if(down && s_keys.Add(key)) {
				s_keysDown.Add(key);
			} else if(!down) {
				s_keys.Remove(key);
			}
		}

		/// <summary>Host side: presses or releases a mouse button.</summary>
		public static void SetMouseButton(int button, bool down) {
			if(s_buttons[button] != down) {
				(down ? s_buttonsDown : s_buttonsUp)[button] = true;
			}
			s_buttons[button] = down;
		}

		public static bool GetKey(KeyCode key) { return s_keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_keysDown.Contains(key); }
		public static bool GetMouseButton(int button) { return s_buttons[button]; }
		public static bool GetMouseButtonDown(int button) { return s_buttonsDown[button]; }
		public static bool GetMouseButtonUp(int button) { return s_buttonsUp[button]; }
	}

	public enum KeyCode { Space, LeftArrow, RightArrow, Z, X }

	public static class Screen {
		public static int width = 640;
		public static int height = 480;
	}

	public enum EventType { Repaint, Layout }

	/// <summary>The GUI event OnGUI is called for.</summary>
	public class Event {
		public static Event current = new Event();
		public EventType type;
	}

	/// <summary>Records what the screen shows this frame in Engine.ScreenLines.</summary>
	public static class GUI {
		public static Color color;

		public static void Label(Rect position, GUIContent content) {
			Engine.ScreenLines.Add(content.text);
		}

		public static string TextArea(Rect position, string text) {
			Engine.ScreenLines.Add(text);
			return text;
		}

		public static bool Button(Rect position, GUIContent content) {
			string text = content.text.Replace('\n', ' ');
			Engine.ScreenLines.Add("[" + text + "]");
			return text == Engine.m_click;
		}

		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) {
			int filled = (int)Math.Round(Math.Clamp((value - leftValue) / (rightValue - leftValue), 0f, 1f) * 20f);
			Engine.ScreenLines.Add("|" + new string('#', filled) + new string('-', 20 - filled) + "| " + value.ToString("0.00") + " / " + rightValue);
			return value;
		}
	}

	public static class Application {
		public static void LoadLevel(string name) {
			Engine.LevelToLoad = name;
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Engine.Log(message.ToString());
		}

		public static void Log(object message, Object context) {
			Log(message);
		}
	}

	public static class Random {
		internal static System.Random s_random = new System.Random(0);

		public static float Range(float min, float max) {
			return min + (float)s_random.NextDouble() * (max - min);
		}

		public static int Range(int min, int max) {
			return s_random.Next(min, max);
		}
	}

	public static class Resources {
		public static Object Load(string path) {
			GameObject prefab;
			Engine.m_prefabs.TryGetValue(path, out prefab);
			return prefab;
		}
	}
}
