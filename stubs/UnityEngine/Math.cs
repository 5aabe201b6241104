// Stand-in for the Unity engine (UnityEngine), written for this project: not Unity's code.
// The math types that the scripts call, with Unity's rules where the scripts lean on them.
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y){ this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static Vector2 right { get { return new Vector2(1, 0); } }
		public static Vector2 operator +(Vector2 a, Vector2 b){ return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b){ return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator *(Vector2 a, float d){ return new Vector2(a.x * d, a.y * d); }
		/// <summary>
		/// The comparison here is exact, while Unity's Vector2 == treats vectors less than 1e-5
		/// apart as equal.
		/// </summary>
		public static bool operator ==(Vector2 a, Vector2 b){ return a.x == b.x && a.y == b.y; }
		public static bool operator !=(Vector2 a, Vector2 b){ return !(a == b); }
		public static implicit operator Vector2(Vector3 v){ return new Vector2(v.x, v.y); }
		public static implicit operator Vector3(Vector2 v){ return new Vector3(v.x, v.y, 0); }
		public override bool Equals(object o){ return o is Vector2 v && v == this; }
		public override int GetHashCode(){ return x.GetHashCode() ^ y.GetHashCode(); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z){ this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 operator +(Vector3 a, Vector3 b){ return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b){ return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t){
			t = Mathf.Clamp(t, 0, 1);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
	}

	// A 2D game turns about z only: the rotation is that angle in degrees.
	public struct Quaternion {
		internal float z;
		public static Quaternion identity { get { return new Quaternion(); } }
		/// <summary>
		/// x and y are dropped here, whereas Unity's Euler builds a full 3D rotation from all three
		/// angles.
		/// </summary>
		public static Quaternion Euler(float x, float y, float z){ return new Quaternion { z = z }; }
		public Vector3 eulerAngles { get { return new Vector3(0, 0, (z % 360 + 360) % 360); } }
	}

	public static class Mathf {
		public const float Deg2Rad = (float)(Math.PI / 180), Rad2Deg = (float)(180 / Math.PI);
		public static float Sign(float f){ return f >= 0 ? 1 : -1; }
		public static float Abs(float f){ return Math.Abs(f); }
		public static float Clamp(float v, float min, float max){ return v < min ? min : v > max ? max : v; }
		public static int Min(int a, int b){ return Math.Min(a, b); }
		public static float Max(float a, float b){ return Math.Max(a, b); }
		public static float Cos(float f){ return (float)Math.Cos(f); }
		public static float Sin(float f){ return (float)Math.Sin(f); }
		public static float Atan2(float y, float x){ return (float)Math.Atan2(y, x); }
	}

	public static class Random {
		static System.Random r = new System.Random();
		public static int seed { set { r = new System.Random(value); } }
		// the maximum is excluded
		public static int Range(int min, int max){ return min < max ? r.Next(min, max) : min; }
		// the maximum is included
		public static float Range(float min, float max){ return min + (float)(r.Next() / (double)(int.MaxValue - 1)) * (max - min); }
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b){ this.r = r; this.g = g; this.b = b; a = 1; }
		public static Color green { get { return new Color(0, 1, 0); } }
		public static Color red { get { return new Color(1, 0, 0); } }
		public static Color Lerp(Color a, Color b, float t){
			t = Mathf.Clamp(t, 0, 1);
			// Alpha always comes out as 1 here, while Unity's Color.Lerp blends alpha as well.
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t);
		}
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height){ this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 p){ return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
	}
}
