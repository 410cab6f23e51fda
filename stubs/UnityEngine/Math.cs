// Stand-in for the Unity engine: vectors, rotations, colours and the maths the scripts call.
// Rotations hand on to System.Numerics; Euler angles follow Unity's order (z, then x, then y).
using System;
using SN = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		internal SN.Vector3 n => new SN.Vector3(x, y, z);
		internal static Vector3 From (SN.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 operator + (Vector3 a, Vector3 b) => From(a.n + b.n);
		public static Vector3 operator - (Vector3 a, Vector3 b) => From(a.n - b.n);
		public static Vector3 operator * (Vector3 a, float d) => From(a.n * d);
		public static bool operator == (Vector3 a, Vector3 b) => Distance(a, b) < 1e-5f;
		public static bool operator != (Vector3 a, Vector3 b) => !(a == b);
		public override bool Equals (object o) => o is Vector3 v && this == v;
		public override int GetHashCode () => n.GetHashCode();
		public override string ToString () => $"({x:0.00}, {y:0.00}, {z:0.00})";
		public static float Distance (Vector3 a, Vector3 b) => SN.Vector3.Distance(a.n, b.n);
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) => From(SN.Vector3.Lerp(a.n, b.n, Mathf.Clamp(t, 0, 1)));
		public static float Angle (Vector3 from, Vector3 to)
		{
			double d = Math.Sqrt((double)from.n.LengthSquared() * to.n.LengthSquared());
			return d < 1e-15 ? 0 : (float)(Math.Acos(Math.Clamp(SN.Vector3.Dot(from.n, to.n) / d, -1, 1)) * 180 / Math.PI);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		internal Quaternion (SN.Quaternion q) { x = q.X; y = q.Y; z = q.Z; w = q.W; }
		internal SN.Quaternion n => new SN.Quaternion(x, y, z, w);
		public static Quaternion identity => new Quaternion(SN.Quaternion.Identity);
		internal static Quaternion Euler (Vector3 e) => new Quaternion(SN.Quaternion.CreateFromYawPitchRoll(e.y * Mathf.Deg2Rad, e.x * Mathf.Deg2Rad, e.z * Mathf.Deg2Rad));
		internal static Quaternion Inverse (Quaternion q) => new Quaternion(SN.Quaternion.Inverse(q.n));
		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion(a.n * b.n);
		public static Vector3 operator * (Quaternion q, Vector3 v) => Vector3.From(SN.Vector3.Transform(v.n, q.n));
		/// <summary>
		/// Taking the absolute dot makes q and -q equal here; Unity compares the signed dot with
		/// 0.999999, so there a quaternion and its negation are unequal.
		/// </summary>
		public static bool operator == (Quaternion a, Quaternion b) => Math.Abs(SN.Quaternion.Dot(a.n, b.n)) > 0.999999f;
		public static bool operator != (Quaternion a, Quaternion b) => !(a == b);
		public override bool Equals (object o) => o is Quaternion q && this == q;
		public override int GetHashCode () => n.GetHashCode();

		internal static float Angle (Quaternion a, Quaternion b)
		{
			double dot = Math.Min(Math.Abs((double)a.x * b.x + (double)a.y * b.y + (double)a.z * b.z + (double)a.w * b.w), 1);
			return (float)(Math.Acos(dot) * 2 * 180 / Math.PI);
		}

		public static Quaternion RotateTowards (Quaternion from, Quaternion to, float maxDegreesDelta)
		{
			float angle = Angle(from, to);
			return angle <= maxDegreesDelta ? to : new Quaternion(SN.Quaternion.Slerp(from.n, to.n, maxDegreesDelta / angle));
		}

		internal static Quaternion LookRotation (Vector3 forward)
		{
			SN.Vector3 f = SN.Vector3.Normalize(forward.n), r = SN.Vector3.Cross(SN.Vector3.UnitY, f);
			r = r.LengthSquared() < 1e-12f ? SN.Vector3.UnitX : SN.Vector3.Normalize(r);
			SN.Vector3 u = SN.Vector3.Cross(f, r);
			return new Quaternion(SN.Quaternion.CreateFromRotationMatrix(new SN.Matrix4x4(r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1)));
		}

		// Rotation matrix R = Ry * Rx * Rz, read back into degrees from 0 to 360.
		internal Vector3 eulerAngles
		{
			get
			{
				double X = x, Y = y, Z = z, W = w, r12 = 2 * (Y * Z - W * X), ex = Math.Asin(Math.Clamp(-r12, -1, 1)), ey, ez = 0;
				if (Math.Abs(r12) < 0.99999)
				{
					ey = Math.Atan2(2 * (X * Z + W * Y), 1 - 2 * (X * X + Y * Y));
					ez = Math.Atan2(2 * (X * Y + W * Z), 1 - 2 * (X * X + Z * Z));
				}
				else
					ey = Math.Atan2(-2 * (X * Z - W * Y), 1 - 2 * (Y * Y + Z * Z));
				return new Vector3(Degrees(ex), Degrees(ey), Degrees(ez));
			}
		}

		static float Degrees (double radians)
		{
			float d = (float)((radians * 180 / Math.PI % 360 + 360) % 360);
			return d >= 359.999f ? 0 : d;
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b) : this(r, g, b, 1) { }
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color green => new Color(0, 1, 0);
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		internal const float Deg2Rad = PI / 180;
		public static float Sin (float f) => (float)Math.Sin(f);
		public static float Cos (float f) => (float)Math.Cos(f);
		public static float Abs (float f) => Math.Abs(f);
		public static float Clamp (float value, float min, float max) => Math.Clamp(value, min, max);
		public static float Lerp (float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);
	}

	public static class Random
	{
		static System.Random generator = new System.Random();
		public static int seed { set { generator = new System.Random(value); } }
		/// <summary>
		/// NextDouble never returns 1, so value lies in [0, 1) here, while Unity's Random.value can
		/// also return 1.
		/// </summary>
		public static float value => (float)generator.NextDouble();
	}
}
