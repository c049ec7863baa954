// Stand-in for the Unity engine's math types (UnityEngine: Vector2/3/4, Quaternion, Mathf, Random,
// Color, Rect). Only what the project and the other stand-ins use.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2 (0, 0); } }
		public static Vector2 up { get { return new Vector2 (0, 1); } }
		public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2 (a.x + b.x, a.y + b.y); }
		public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2 (a.x - b.x, a.y - b.y); }
		public static Vector2 operator * (Vector2 a, float d) { return new Vector2 (a.x * d, a.y * d); }
		public static bool operator == (Vector2 a, Vector2 b) { return (Vector3) a == (Vector3) b; }
		public static bool operator != (Vector2 a, Vector2 b) { return !(a == b); }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
		public override bool Equals (object o) { return o is Vector2 && this == (Vector2) o; }
		public override int GetHashCode () { return x.GetHashCode () ^ y.GetHashCode (); }
		public override string ToString () { return string.Format ("({0:F1}, {1:F1})", x, y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3 (float x, float y) : this (x, y, 0) { }
		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }
		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }
		public static Vector3 back { get { return new Vector3 (0, 0, -1); } }
		public float magnitude { get { return Mathf.Sqrt (x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp01 (t); }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3 (a.x / d, a.y / d, a.z / d); }
		// Equal when closer than 1e-5, as in Unity.
		public static bool operator == (Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator != (Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals (object o) { return o is Vector3 && this == (Vector3) o; }
		public override int GetHashCode () { return x.GetHashCode () ^ y.GetHashCode () ^ z.GetHashCode (); }
		public override string ToString () { return string.Format ("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Vector4
	{
		public float x, y, z, w;
	}

	/// <summary>Holds a rotation as its euler angles, each kept in [0, 360).</summary>
	public struct Quaternion
	{
		Vector3 euler;
		/// <summary>
		/// Here the default value and identity are the same thing, with all angles zero. In Unity
		/// the default Quaternion has all four parts zero and is not the identity.
		/// </summary>
		public static Quaternion identity { get { return new Quaternion (); } }
		public Vector3 eulerAngles {
			get { return euler; }
			set { euler = new Vector3 (Mathf.Repeat (value.x, 360), Mathf.Repeat (value.y, 360), Mathf.Repeat (value.z, 360)); }
		}
	}

	public struct Color
	{
		public float r, g, b, a;
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf
	{
		public const float PI = (float) Math.PI;
		public static float Sin (float f) { return (float) Math.Sin (f); }
		public static float Cos (float f) { return (float) Math.Cos (f); }
		public static float Sqrt (float f) { return (float) Math.Sqrt (f); }
		public static float Pow (float f, float p) { return (float) Math.Pow (f, p); }
		public static float Clamp01 (float f) { return Math.Clamp (f, 0, 1); }
		public static float Repeat (float t, float length) { return t - (float) Math.Floor (t / length) * length; }
		/// <summary>Lerps by the shortest way round, so 350 to 10 passes through 0.</summary>
		public static float LerpAngle (float a, float b, float t) {
			float delta = Repeat (b - a, 360);
			if (delta > 180) delta -= 360;
			return a + delta * Clamp01 (t);
		}
	}

	public static class Random
	{
		static System.Random random = new System.Random ();
		/// <summary>
		/// The result here always stays below max, because NextDouble is under 1, while Unity's
		/// float Range can return max itself. This generator also cannot be seeded, as Unity's
		/// Random.InitState does.
		/// </summary>
		public static float Range (float min, float max) { return min + (float) random.NextDouble () * (max - min); }
	}
}
