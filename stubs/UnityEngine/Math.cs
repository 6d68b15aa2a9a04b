// Stand-in for the engine: the value types and maths that the scripts use.
using System;

namespace UnityEngine {
	public record struct Vector3(float x, float y, float z) {
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public override string ToString() => $"({x:0.###}, {y:0.###}, {z:0.###})";
	}

	/// <summary>Normalised when used, so (0, 0, 0, 0) is no rotation. Euler angles turn about z, then x, then y.</summary>
	public record struct Quaternion(float x, float y, float z, float w) {
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		Quaternion normalized {
			get {
				float length = MathF.Sqrt(x * x + y * y + z * z + w * w);
				return length == 0 ? identity : new Quaternion(x / length, y / length, z / length, w / length);
			}
		}

		/// <summary>
		/// Both factors are normalised before the product here, while Unity multiplies the two
		/// quaternions as they stand.
		/// </summary>
		public static Quaternion operator *(Quaternion a, Quaternion b) {
			a = a.normalized;
			b = b.normalized;
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			                      a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			                      a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			                      a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v) {
			q = q.normalized;
			float tx = 2 * (q.y * v.z - q.z * v.y), ty = 2 * (q.z * v.x - q.x * v.z), tz = 2 * (q.x * v.y - q.y * v.x);
			return new Vector3(v.x + q.w * tx + q.y * tz - q.z * ty,
			                   v.y + q.w * ty + q.z * tx - q.x * tz,
			                   v.z + q.w * tz + q.x * ty - q.y * tx);
		}

		public static Quaternion Inverse(Quaternion q) {
			q = q.normalized;
			return new Quaternion(-q.x, -q.y, -q.z, q.w);
		}

		public static Quaternion Euler(float x, float y, float z) => About(0, 1, 0, y) * About(1, 0, 0, x) * About(0, 0, 1, z);

		static Quaternion About(float ax, float ay, float az, float degrees) {
			float half = degrees * MathF.PI / 360, sin = MathF.Sin(half);
			return new Quaternion(ax * sin, ay * sin, az * sin, MathF.Cos(half));
		}

		/// <summary>Each angle in [0, 360); at x = ±90 degrees the turn about z is taken as 0.</summary>
		public Vector3 eulerAngles {
			get {
				Quaternion q = normalized;
				float sinX = -2 * (q.y * q.z - q.w * q.x), ex, ey, ez = 0;
				if (MathF.Abs(sinX) < 0.99999f) {
					ex = MathF.Asin(sinX);
					ey = MathF.Atan2(2 * (q.x * q.z + q.w * q.y), 1 - 2 * (q.x * q.x + q.y * q.y));
					ez = MathF.Atan2(2 * (q.x * q.y + q.w * q.z), 1 - 2 * (q.x * q.x + q.z * q.z));
				} else {
					ex = MathF.CopySign(MathF.PI / 2, sinX);
					ey = MathF.Atan2(2 * (q.w * q.y - q.x * q.z), 1 - 2 * (q.y * q.y + q.z * q.z));
				}
				return new Vector3(Degrees(ex), Degrees(ey), Degrees(ez));
			}
		}

		static float Degrees(float radians) => (radians * 180 / MathF.PI % 360 + 360) % 360;
	}

	public record struct Color(float r, float g, float b, float a) {
		public static Color clear => new Color(0, 0, 0, 0);
		public static Color white => new Color(1, 1, 1, 1);
		public override string ToString() => $"RGBA({r:0.##}, {g:0.##}, {b:0.##}, {a:0.##})";
	}

	public record struct Rect(float x, float y, float width, float height);

	public static class Mathf {
		public const float PI = MathF.PI;
		public static float Sin(float f) => MathF.Sin(f);
		public static float Cos(float f) => MathF.Cos(f);
		public static float Clamp01(float value) => Math.Clamp(value, 0, 1);
	}

	public static class Random {
		static readonly System.Random random = new System.Random();
		public static float value => (float)random.NextDouble();
		public static float Range(float min, float max) => min + (max - min) * value;
		/// <summary>The upper bound is left out.</summary>
		public static int Range(int min, int max) => max > min ? random.Next(min, max) : min;
	}
}
