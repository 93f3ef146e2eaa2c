// A plain stand-in for the Unity engine: the vectors, colours and maths that the scripts use.
using System;

namespace UnityEngine {

	public record struct Vector2 (float x, float y) {
		public static Vector2 zero => new Vector2(0, 0);
		public Vector2 normalized { get {
			var length = MathF.Sqrt(x * x + y * y);
			return length == 0 ? zero : new Vector2(x / length, y / length);
		} }
		public static Vector2 operator - (Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public static Vector2 operator * (float f, Vector2 v) => new Vector2(f * v.x, f * v.y);
		public static Vector2 operator * (Vector2 v, float f) => f * v;
		public static implicit operator Vector2 (Vector3 v) => new Vector2(v.x, v.y);
		public static implicit operator Vector3 (Vector2 v) => new Vector3(v.x, v.y);
	}

	public record struct Vector3 (float x, float y, float z = 0) {
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	}

	public record struct Color (float r, float g, float b, float a) {
		public static Color white => new Color(1, 1, 1, 1);
		public static Color operator * (Color c, float f) => new Color(c.r * f, c.g * f, c.b * f, c.a * f);
	}

	public static class Mathf {
		public static float Clamp (float value, float min, float max) => Math.Clamp(value, min, max);
		public static int Clamp (int value, int min, int max) => Math.Clamp(value, min, max);
		public static float Clamp01 (float value) => Math.Clamp(value, 0, 1);
		public static float InverseLerp (float a, float b, float value) => a == b ? 0 : Clamp01((value - a) / (b - a));
		public static float Abs (float value) => Math.Abs(value);
		public static int Abs (int value) => Math.Abs(value);
		public static int FloorToInt (float value) => (int)Math.Floor(value);
	}

	public static class Random {
		static readonly System.Random random = new System.Random();
		public static float value => (float)random.NextDouble();
	}
}
