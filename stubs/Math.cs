// A plain stand-in of the Unity engine (not the engine): vectors and rotations with Unity's conventions
// (left-handed, y up, Euler angles applied Z, then X, then Y, read back in 0..360).
using System;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 left => new Vector3(-1, 0, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity => new Quaternion(0, 0, 0, 1);
		public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);
		public static Quaternion Euler(float x, float y, float z) => AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);

		public static Quaternion AngleAxis(float angle, Vector3 axis) {
			double half = angle * Math.PI / 360, s = Math.Sin(half) / Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
			return new Quaternion((float)(axis.x * s), (float)(axis.y * s), (float)(axis.z * s), (float)Math.Cos(half));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v) {
			var p = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new Vector3(p.x, p.y, p.z);
		}

		public Vector3 eulerAngles {
			get {
				double qx = x, qy = y, qz = z, qw = w, sinX = Math.Clamp(2 * (qw * qx - qy * qz), -1, 1), ey, ez = 0;
				if (Math.Abs(sinX) < 0.99999) {
					ey = Math.Atan2(2 * (qx * qz + qw * qy), 1 - 2 * (qx * qx + qy * qy));
					ez = Math.Atan2(2 * (qx * qy + qw * qz), 1 - 2 * (qx * qx + qz * qz));
				}
				else ey = Math.Atan2(2 * (qw * qy - qx * qz), 1 - 2 * (qy * qy + qz * qz));
				return new Vector3(Degrees(Math.Asin(sinX)), Degrees(ey), Degrees(ez));
			}
			set => this = Euler(value.x, value.y, value.z);
		}

		static float Degrees(double radians) => (float)((radians * 180 / Math.PI + 360) % 360) % 360;
	}

	public static class Mathf {
		/// <summary>
		/// Math.Clamp throws an ArgumentException when min is greater than max, while Unity's
		/// Mathf.Clamp returns a value without throwing.
		/// </summary>
		public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
		public static float Sqrt(float f) => (float)Math.Sqrt(f);
		public static float Abs(float f) => Math.Abs(f);
		public static float Max(float a, float b) => Math.Max(a, b);
		/// <summary>
		/// Results here run from −180 up to but not including 180, so a difference of exactly 180
		/// gives −180, while Unity's Mathf.DeltaAngle gives 180.
		/// </summary>
		public static float DeltaAngle(float current, float target) => ((target - current) % 360 + 540) % 360 - 180;
	}
}
