// Stand-in for the Unity engine's math types (Vector3, Quaternion, Matrix4x4, Mathf, Random,
// Color), on Unity's axes: right +x, up +y, forward +z. System.Numerics does the work inside.
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 up => new Vector3(0f, 1f, 0f);

		public static Vector3 right => new Vector3(1f, 0f, 0f);

		internal static Vector3 forward => new Vector3(0f, 0f, 1f);

		public Vector3 normalized => this.numerics.Length() > 1e-5f ? From(N.Vector3.Normalize(this.numerics)) : new Vector3();

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);

		public static Vector3 operator +(Vector3 a, Vector3 b) => From(a.numerics + b.numerics);

		public static Vector3 operator -(Vector3 a, Vector3 b) => From(a.numerics - b.numerics);

		public static Vector3 operator *(Vector3 a, float d) => From(a.numerics * d);

		internal N.Vector3 numerics => new N.Vector3(this.x, this.y, this.z);

		internal static Vector3 From(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
	}

	public struct Quaternion
	{
		internal N.Quaternion q;

		public static Quaternion identity => new Quaternion { q = N.Quaternion.Identity };

		/// <summary>The shortest turn that takes the direction from onto the direction to.</summary>
		public static Quaternion FromToRotation(Vector3 from, Vector3 to)
		{
			N.Vector3 a = from.normalized.numerics, b = to.normalized.numerics;
			float dot = N.Vector3.Dot(a, b);
			if (dot < -0.99999f)
			{
				// Opposite directions: half a turn about any axis at right angles to from.
				N.Vector3 axis = N.Vector3.Cross(a, N.Vector3.UnitX);
				if (axis.LengthSquared() < 1e-6f) axis = N.Vector3.Cross(a, N.Vector3.UnitY);
				return new Quaternion { q = N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis), System.MathF.PI) };
			}
			return new Quaternion { q = N.Quaternion.Normalize(new N.Quaternion(N.Vector3.Cross(a, b), 1f + dot)) };
		}

		/// <summary>Turns forward onto the direction and up as near upwards as it can go.</summary>
		internal static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			N.Vector3 z = forward.normalized.numerics;
			N.Vector3 x = N.Vector3.Normalize(N.Vector3.Cross(upwards.numerics, z));
			N.Vector3 y = N.Vector3.Cross(z, x);
			N.Matrix4x4 m = new N.Matrix4x4(x.X, x.Y, x.Z, 0f, y.X, y.Y, y.Z, 0f, z.X, z.Y, z.Z, 0f, 0f, 0f, 0f, 1f);
			return new Quaternion { q = N.Quaternion.CreateFromRotationMatrix(m) };
		}

		/// <summary>Unity's order: about z, then x, then y, in degrees.</summary>
		internal static Quaternion Euler(float x, float y, float z)
		{
			const float rad = System.MathF.PI / 180f;
			return new Quaternion { q = N.Quaternion.CreateFromYawPitchRoll(y * rad, x * rad, z * rad) };
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion { q = a.q * b.q };

		public static Vector3 operator *(Quaternion r, Vector3 v) => Vector3.From(N.Vector3.Transform(v.numerics, r.q));
	}

	public struct Matrix4x4
	{
		internal N.Matrix4x4 m;

		public Vector3 MultiplyPoint3x4(Vector3 v) => Vector3.From(N.Vector3.Transform(v.numerics, this.m));

		public Vector3 MultiplyVector(Vector3 v) => Vector3.From(N.Vector3.TransformNormal(v.numerics, this.m));
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Mathf
	{
		public const float PI = System.MathF.PI;

		public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;

		internal static float Clamp01(float t) => t < 0f ? 0f : t > 1f ? 1f : t;

		public static float Lerp(float from, float to, float t) => from + (to - from) * Clamp01(t);

		public static float SmoothStep(float from, float to, float t)
		{
			t = Clamp01(t);
			t = t * t * (3f - 2f * t);
			return to * t + from * (1f - t);
		}

		public static float Abs(float f) => System.Math.Abs(f);

		public static float Sin(float f) => System.MathF.Sin(f);

		public static float Pow(float f, float p) => System.MathF.Pow(f, p);
	}

	public static class Random
	{
		private static readonly System.Random source = new System.Random();

		/// <summary>A whole number from min up to, not including, max.</summary>
		public static int Range(int min, int max) => max > min ? source.Next(min, max) : min;

		public static float value => (float)source.NextDouble();
	}
}
