// Stand-in for the Unity engine: the value types (Vector2, Vector3, Quaternion, Color, Color32,
// Rect, Bounds) and Mathf, with the engine's conventions (degrees, Euler angles in Z, X, Y order,
// angles read back in 0..360, "(1.0, 2.0, 3.0)" printing).
using System;
using System.Globalization;

namespace UnityEngine {

	/// <summary>
	/// Mathf wraps System.Math in float and supplies the clamping that Repeat and the UI holders'
	/// fill amount and slider value rest on. Vector3 arithmetic feeds Quaternion: AngleAxis
	/// normalizes its axis and halves the angle in radians, Euler multiplies three such turns, and
	/// eulerAngles reads them back through Asin and Atan2 before Wrap360 folds each into 0..360.
	/// LookRotation builds right and up axes from the direction and the up hint by cross products,
	/// then FromAxes turns that column basis into a quaternion by the trace method and normalizes
	/// it. Float fields print through ValueFormat with the invariant culture, so the decimal
	/// separator does not follow the machine's settings.
	/// </summary>
	public static class Mathf {
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;
		public const float Infinity = float.PositiveInfinity;

		public static float Abs (float f) { return Math.Abs (f); }
		public static int Abs (int i) { return Math.Abs (i); }
		public static float Min (float a, float b) { return a < b ? a : b; }
		public static float Max (float a, float b) { return a > b ? a : b; }
		public static float Sin (float f) { return (float)Math.Sin (f); }
		public static float Cos (float f) { return (float)Math.Cos (f); }
		public static float Atan2 (float y, float x) { return (float)Math.Atan2 (y, x); }
		public static float Sqrt (float f) { return (float)Math.Sqrt (f); }
		public static float Floor (float f) { return (float)Math.Floor (f); }

		public static float Clamp (float value, float min, float max) {
			if (value < min) value = min;
			else if (value > max) value = max;
			return value;
		}

		public static float Clamp01 (float value) {
			return Clamp (value, 0f, 1f);
		}

		public static float Repeat (float t, float length) {
			return Clamp (t - Floor (t / length) * length, 0f, length);
		}
	}

	internal static class ValueFormat {
		internal static string F (float f, string format) {
			return f.ToString (format, CultureInfo.InvariantCulture);
		}
	}

	[Serializable]
	public struct Vector2 {
		public float x;
		public float y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2 (0f, 0f); } }

		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0f); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }

		public override bool Equals (object other) {
			if (!(other is Vector2)) return false;
			Vector2 v = (Vector2)other;
			return x.Equals (v.x) && y.Equals (v.y);
		}

		public override int GetHashCode () {
			return x.GetHashCode () ^ (y.GetHashCode () << 2);
		}

		public override string ToString () {
			return "(" + ValueFormat.F (x, "F1") + ", " + ValueFormat.F (y, "F1") + ")";
		}
	}

	[Serializable]
	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public Vector3 (float x, float y) {
			this.x = x;
			this.y = y;
			this.z = 0f;
		}

		public static Vector3 zero { get { return new Vector3 (0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3 (1f, 1f, 1f); } }
		public static Vector3 up { get { return new Vector3 (0f, 1f, 0f); } }
		public static Vector3 right { get { return new Vector3 (1f, 0f, 0f); } }
		public static Vector3 forward { get { return new Vector3 (0f, 0f, 1f); } }

		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return Mathf.Sqrt (x * x + y * y + z * z); } }

		public Vector3 normalized {
			get {
				float m = magnitude;
				return m > 1E-05f ? this / m : zero;
			}
		}

		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static float Dot (Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }

		public static Vector3 Cross (Vector3 a, Vector3 b) {
			return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public static Vector3 Scale (Vector3 a, Vector3 b) {
			return new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z);
		}

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta) {
			Vector3 d = target - current;
			float m = d.magnitude;
			if (m <= maxDistanceDelta || m == 0f) return target;
			return current + d / m * maxDistanceDelta;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3 (a.x / d, a.y / d, a.z / d); }
		public static bool operator == (Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 9.99999944E-11f; }
		public static bool operator != (Vector3 a, Vector3 b) { return !(a == b); }

		public override bool Equals (object other) {
			if (!(other is Vector3)) return false;
			Vector3 v = (Vector3)other;
			return x.Equals (v.x) && y.Equals (v.y) && z.Equals (v.z);
		}

		public override int GetHashCode () {
			return x.GetHashCode () ^ (y.GetHashCode () << 2) ^ (z.GetHashCode () >> 2);
		}

		public override string ToString () {
			return "(" + ValueFormat.F (x, "F1") + ", " + ValueFormat.F (y, "F1") + ", " + ValueFormat.F (z, "F1") + ")";
		}
	}

	// Rotations as unit quaternions. Euler angles follow the engine: z first, then x, then y
	// (q = qy * qx * qz), and eulerAngles reads them back in 0..360.
	[Serializable]
	public struct Quaternion {
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion (0f, 0f, 0f, 1f); } }

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion (
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			float x2 = q.x * 2f, y2 = q.y * 2f, z2 = q.z * 2f;
			float xx = q.x * x2, yy = q.y * y2, zz = q.z * z2;
			float xy = q.x * y2, xz = q.x * z2, yz = q.y * z2;
			float wx = q.w * x2, wy = q.w * y2, wz = q.w * z2;
			return new Vector3 (
				(1f - (yy + zz)) * v.x + (xy - wz) * v.y + (xz + wy) * v.z,
				(xy + wz) * v.x + (1f - (xx + zz)) * v.y + (yz - wx) * v.z,
				(xz - wy) * v.x + (yz + wx) * v.y + (1f - (xx + yy)) * v.z);
		}

		public static float Dot (Quaternion a, Quaternion b) {
			return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
		}

		public static Quaternion Inverse (Quaternion q) {
			float n = Dot (q, q);
			if (n == 0f) return q;
			return new Quaternion (-q.x / n, -q.y / n, -q.z / n, q.w / n);
		}

		public static Quaternion AngleAxis (float angle, Vector3 axis) {
			Vector3 a = axis.normalized;
			float h = angle * Mathf.Deg2Rad * 0.5f;
			float s = Mathf.Sin (h);
			return new Quaternion (a.x * s, a.y * s, a.z * s, Mathf.Cos (h));
		}

		public static Quaternion Euler (float x, float y, float z) {
			Quaternion qx = AngleAxis (x, Vector3.right);
			Quaternion qy = AngleAxis (y, Vector3.up);
			Quaternion qz = AngleAxis (z, Vector3.forward);
			return qy * qx * qz;
		}

		public static Quaternion Euler (Vector3 euler) {
			return Euler (euler.x, euler.y, euler.z);
		}

		public Vector3 eulerAngles {
			get {
				float sx = 2f * (w * x - y * z);
				float ax, ay, az;
				if (sx > 0.99999f || sx < -0.99999f) {
					// Looking straight up or down: y and z turn about the same axis, so z is 0.
					ax = sx > 0f ? 90f : -90f;
					ay = Mathf.Atan2 (-2f * (x * z - w * y), 1f - 2f * (y * y + z * z)) * Mathf.Rad2Deg;
					az = 0f;
				} else {
					ax = (float)Math.Asin (sx) * Mathf.Rad2Deg;
					ay = Mathf.Atan2 (2f * (x * z + w * y), 1f - 2f * (x * x + y * y)) * Mathf.Rad2Deg;
					az = Mathf.Atan2 (2f * (x * y + w * z), 1f - 2f * (x * x + z * z)) * Mathf.Rad2Deg;
				}
				return new Vector3 (Wrap360 (ax), Wrap360 (ay), Wrap360 (az));
			}
		}

		static float Wrap360 (float a) {
			a = a % 360f;
			if (a < 0f) a += 360f;
			// Rounding can leave a value a hair under 360, which reads as 0.
			if (a >= 359.9999f) a = 0f;
			// Adding 0 turns -0 into 0, so it prints as 0.0.
			return a + 0f;
		}

		// Turns forward (z) to the given direction with its up (y) as close to upwards as it goes.
		public static Quaternion LookRotation (Vector3 forward, Vector3 upwards) {
			Vector3 fz = forward.normalized;
			if (fz.sqrMagnitude == 0f) return identity;
			Vector3 rx = Vector3.Cross (upwards, fz);
			if (rx.sqrMagnitude < 1E-12f) {
				rx = Vector3.Cross (Mathf.Abs (fz.z) < 0.9f ? Vector3.forward : Vector3.right, fz);
			}
			rx = rx.normalized;
			Vector3 uy = Vector3.Cross (fz, rx);
			return FromAxes (rx, uy, fz);
		}

		// The rotation whose matrix has the given columns.
		static Quaternion FromAxes (Vector3 c0, Vector3 c1, Vector3 c2) {
			float m00 = c0.x, m10 = c0.y, m20 = c0.z;
			float m01 = c1.x, m11 = c1.y, m21 = c1.z;
			float m02 = c2.x, m12 = c2.y, m22 = c2.z;
			float trace = m00 + m11 + m22;
			Quaternion q;
			if (trace > 0f) {
				float s = Mathf.Sqrt (trace + 1f) * 2f;
				q = new Quaternion ((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s);
			} else if (m00 > m11 && m00 > m22) {
				float s = Mathf.Sqrt (1f + m00 - m11 - m22) * 2f;
				q = new Quaternion (0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
			} else if (m11 > m22) {
				float s = Mathf.Sqrt (1f + m11 - m00 - m22) * 2f;
				q = new Quaternion ((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s);
			} else {
				float s = Mathf.Sqrt (1f + m22 - m00 - m11) * 2f;
				q = new Quaternion ((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s);
			}
			return Normalize (q);
		}

		static Quaternion Normalize (Quaternion q) {
			float m = Mathf.Sqrt (Dot (q, q));
			if (m < 1E-12f) return identity;
			return new Quaternion (q.x / m, q.y / m, q.z / m, q.w / m);
		}

		public override bool Equals (object other) {
			if (!(other is Quaternion)) return false;
			Quaternion q = (Quaternion)other;
			return x.Equals (q.x) && y.Equals (q.y) && z.Equals (q.z) && w.Equals (q.w);
		}

		public override int GetHashCode () {
			return x.GetHashCode () ^ (y.GetHashCode () << 2) ^ (z.GetHashCode () >> 2) ^ (w.GetHashCode () >> 1);
		}

		public override string ToString () {
			return "(" + ValueFormat.F (x, "F1") + ", " + ValueFormat.F (y, "F1") + ", " + ValueFormat.F (z, "F1") + ", " + ValueFormat.F (w, "F1") + ")";
		}
	}

	[Serializable]
	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public Color (float r, float g, float b) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = 1f;
		}

		public static Color white { get { return new Color (1f, 1f, 1f, 1f); } }
		public static Color clear { get { return new Color (0f, 0f, 0f, 0f); } }

		public override bool Equals (object other) {
			if (!(other is Color)) return false;
			Color c = (Color)other;
			return r.Equals (c.r) && g.Equals (c.g) && b.Equals (c.b) && a.Equals (c.a);
		}

		public override int GetHashCode () {
			return r.GetHashCode () ^ (g.GetHashCode () << 2) ^ (b.GetHashCode () >> 2) ^ (a.GetHashCode () >> 1);
		}

		public override string ToString () {
			return "RGBA(" + ValueFormat.F (r, "F3") + ", " + ValueFormat.F (g, "F3") + ", " + ValueFormat.F (b, "F3") + ", " + ValueFormat.F (a, "F3") + ")";
		}
	}

	[Serializable]
	public struct Color32 {
		public byte r;
		public byte g;
		public byte b;
		public byte a;

		public Color32 (byte r, byte g, byte b, byte a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public override string ToString () {
			return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")";
		}
	}

	[Serializable]
	public struct Rect {
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public override string ToString () {
			return "(x:" + ValueFormat.F (x, "F2") + ", y:" + ValueFormat.F (y, "F2") + ", width:" + ValueFormat.F (width, "F2") + ", height:" + ValueFormat.F (height, "F2") + ")";
		}
	}

	// An axis-aligned box. Touching faces count as intersecting, as in the engine.
	[Serializable]
	public struct Bounds {
		public Vector3 center;
		public Vector3 extents;

		public Bounds (Vector3 center, Vector3 size) {
			this.center = center;
			this.extents = size * 0.5f;
		}

		public Vector3 min {
			get { return center - extents; }
		}

		public Vector3 max {
			get { return center + extents; }
		}

		public bool Intersects (Bounds other) {
			Vector3 lo = min, hi = max, olo = other.min, ohi = other.max;
			return lo.x <= ohi.x && hi.x >= olo.x && lo.y <= ohi.y && hi.y >= olo.y && lo.z <= ohi.z && hi.z >= olo.z;
		}

		public override string ToString () {
			return "Center: " + center + ", Extents: " + extents;
		}
	}
}
