// Stand-in for the Unity engine (not the engine): the value types and the web form the scripts use.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		/// <summary>
		/// An axis other than 0 or 1 reads and writes z here, unlike Unity, which throws for any
		/// index outside 0 to 2.
		/// </summary>
		public float this[int axis] {
			get { return axis == 0 ? x : axis == 1 ? y : z; }
			set { if(axis == 0) x = value; else if(axis == 1) y = value; else z = value; }
		}

		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
		public static Vector3 left { get { return new Vector3(-1f, 0f, 0f); } }
		public static Vector3 back { get { return new Vector3(0f, 0f, -1f); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "({0:0.0}, {1:0.0}, {2:0.0})", x, y, z);
		}
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		/// <summary>Rotation by z, then x, then y degrees.</summary>
		public static Quaternion Euler(Vector3 e) {
			Quaternion qx = Axis(e.x, 0), qy = Axis(e.y, 1), qz = Axis(e.z, 2);
			return qy * qx * qz;
		}

		static Quaternion Axis(float degrees, int axis) {
			double half = degrees * Math.PI / 360.0;
			Quaternion q = new Quaternion(0f, 0f, 0f, (float)Math.Cos(half));
			float s = (float)Math.Sin(half);
			if(axis == 0) q.x = s; else if(axis == 1) q.y = s; else q.z = s;
			return q;
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) {
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			                      a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			                      a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			                      a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b) {
			this.r = r;
			this.g = g;
			this.b = b;
			a = 1f;
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public class GUIContent {
		public string text;

		public GUIContent(string text) {
			this.text = text;
		}
	}

	public class Texture2D : Object {
		public int width, height;

		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
		}
	}

	public class WWWForm {
		internal List<KeyValuePair<string, string>> m_fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) {
			m_fields.Add(new KeyValuePair<string, string>(fieldName, value));
		}
	}

	/// <summary>A real HTTP POST of the form, made at once: isDone is true when the constructor returns.</summary>
	public class WWW {
		static HttpClient s_client = new HttpClient();
		public string text = "";
		public string error;
		public bool isDone = true;

		public WWW(string url, WWWForm form) {
			try {
				HttpResponseMessage reply = s_client.PostAsync(url, new FormUrlEncodedContent(form.m_fields)).Result;
				text = reply.Content.ReadAsStringAsync().Result;
				if(!reply.IsSuccessStatusCode) {
					error = ((int)reply.StatusCode).ToString();
				}
			} catch(Exception e) {
				error = e.GetBaseException().Message;
			}
		}
	}
}
