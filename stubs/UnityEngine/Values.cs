// Stand-in for the Unity engine (not rebuilt): its value types, enums and attributes, with only
// the members that src/ and the host call.
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}
		public static implicit operator Vector3(Vector2 v) {
			return new Vector3(v.x, v.y);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y) : this(x, y, 0) {
		}
		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
		public static implicit operator Vector2(Vector3 v) {
			return new Vector2(v.x, v.y);
		}
		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}
		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}
		public override string ToString() {
			return string.Format("({0:0.00}, {1:0.00})", x, y);
		}
	}

	public struct Quaternion {
		public static readonly Quaternion identity = new Quaternion();
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
		public override string ToString() {
			return string.Format("({0}, {1}, {2}, {3})", r, g, b, a);
		}
	}

	/// <summary>Nothing reads a sprite's rectangle here, so its values are not kept.</summary>
	public struct Rect {
		public Rect(float x, float y, float width, float height) {
		}
	}

	public enum TextAnchor { LowerCenter }

	public enum KeyCode { Space }

	public enum TouchPhase { Began, Stationary, Ended }

	public struct Touch {
		public TouchPhase phase;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute {
	}
}
