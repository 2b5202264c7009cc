// Stand-in for Unity's value types and math: Vector2, Vector3, Quaternion, Matrix4x4, Color, Rect, Ray, Mathf and Random.
using System;
using System.Globalization;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2(float theX, float theY) { x = theX; y = theY; }

		public static Vector2 zero { get { return new Vector2(0, 0); } }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float theX, float theY, float theZ) { x = theX; y = theY; z = theZ; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		// The zero vector stays zero, as in Unity
		public Vector3 normalized { get { float tempLength = magnitude; return tempLength > 1e-5f ? this / tempLength : zero; } }
		/// <summary>
		/// Any index but 0 or 1 gives z in this stub; Unity throws IndexOutOfRangeException for
		/// indexes outside 0 to 2.
		/// </summary>
		public float this[int theIndex] { get { return theIndex == 0 ? x : theIndex == 1 ? y : z; } }

		public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public static Vector3 Min(Vector3 a, Vector3 b) { return new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z)); }
		public static Vector3 Max(Vector3 a, Vector3 b) { return new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z)); }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }

		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", x, y, z); }
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion(float theX, float theY, float theZ, float theW) { x = theX; y = theY; z = theZ; w = theW; }

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion AngleAxis(float theAngle, Vector3 theAxis) {
			Vector3 tempAxis = theAxis.normalized * (float)Math.Sin(theAngle * Mathf.Deg2Rad / 2);
			return new Quaternion(tempAxis.x, tempAxis.y, tempAxis.z, (float)Math.Cos(theAngle * Mathf.Deg2Rad / 2));
		}
		// Unity's order: z first, then x, then y
		public static Quaternion Euler(float theX, float theY, float theZ) {
			return AngleAxis(theY, Vector3.up) * AngleAxis(theX, Vector3.right) * AngleAxis(theZ, new Vector3(0, 0, 1));
		}
		public static Quaternion operator *(Quaternion a, Quaternion b) {
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
		public static Vector3 operator *(Quaternion q, Vector3 v) {
			Vector3 tempAxis = new Vector3(q.x, q.y, q.z);
			Vector3 tempTwice = Vector3.Cross(tempAxis, v) * 2;
			return v + tempTwice * q.w + Vector3.Cross(tempAxis, tempTwice);
		}
	}

	// Kept as translation, rotation and scale, the only matrices the scripts build
	public struct Matrix4x4 {
		private Vector3 itsPosition;
		private Quaternion itsRotation;
		private Vector3 itsScale;

		public static Matrix4x4 identity { get { return TRS(Vector3.zero, Quaternion.identity, Vector3.one); } }

		public static Matrix4x4 TRS(Vector3 thePosition, Quaternion theRotation, Vector3 theScale) {
			Matrix4x4 tempMatrix;
			tempMatrix.itsPosition = thePosition;
			tempMatrix.itsRotation = theRotation;
			tempMatrix.itsScale = theScale;
			return tempMatrix;
		}
		public Vector3 MultiplyPoint3x4(Vector3 thePoint) { return itsPosition + itsRotation * Vector3.Scale(itsScale, thePoint); }
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float theR, float theG, float theB, float theA) { r = theR; g = theG; b = theB; a = theA; }
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float theX, float theY, float theWidth, float theHeight) { x = theX; y = theY; width = theWidth; height = theHeight; }
	}

	public struct Ray {
		public Vector3 origin, direction;

		public Ray(Vector3 theOrigin, Vector3 theDirection) { origin = theOrigin; direction = theDirection.normalized; }
	}

	public static class Mathf {
		public const float Deg2Rad = (float)(Math.PI / 180);
		public const float Rad2Deg = (float)(180 / Math.PI);

		public static float Min(float a, float b) { return Math.Min(a, b); }
		public static int Min(int a, int b) { return Math.Min(a, b); }
		public static float Max(float a, float b) { return Math.Max(a, b); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static float Ceil(float f) { return (float)Math.Ceiling(f); }
		public static float Atan(float f) { return (float)Math.Atan(f); }
		public static float Repeat(float t, float theLength) { return t - Floor(t / theLength) * theLength; }
	}

	public static class Random {
		private static System.Random itsRandom = new System.Random();

		/// <summary>
		/// The maximum is never returned here, since NextDouble stays below 1; Unity's float Range
		/// can return it.
		/// </summary>
		public static float Range(float theMin, float theMax) { return theMin + (float)itsRandom.NextDouble() * (theMax - theMin); }
		// The maximum is left out, as in Unity
		public static int Range(int theMin, int theMax) { return itsRandom.Next(theMin, theMax); }
	}
}
