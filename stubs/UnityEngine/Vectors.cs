// Stand-in for UnityEngine's Vector2, Vector3 and Quaternion: the vector and rotation maths the game and the engine use.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float inX, float inY)
		{
			x = inX;
			y = inY;
		}

		public static Vector2 zero
		{
			get { return new Vector2(0.0f, 0.0f); }
		}

		public static implicit operator Vector3(Vector2 inVector)
		{
			return new Vector3(inVector.x, inVector.y, 0.0f);
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float inX, float inY, float inZ)
		{
			x = inX;
			y = inY;
			z = inZ;
		}

		public static Vector3 zero { get { return new Vector3(0.0f, 0.0f, 0.0f); } }
		public static Vector3 one { get { return new Vector3(1.0f, 1.0f, 1.0f); } }
		public static Vector3 up { get { return new Vector3(0.0f, 1.0f, 0.0f); } }
		public static Vector3 down { get { return new Vector3(0.0f, -1.0f, 0.0f); } }
		public static Vector3 right { get { return new Vector3(1.0f, 0.0f, 0.0f); } }

		public float sqrMagnitude
		{
			get { return x * x + y * y + z * z; }
		}

		public float magnitude
		{
			get { return MathF.Sqrt(sqrMagnitude); }
		}

		//! @brief This vector with length 1, or zero when it is (almost) zero, as Unity does.
		public Vector3 normalized
		{
			get
			{
				float tLength = magnitude;
				return tLength > 1e-5f ? this / tLength : zero;
			}
		}

		public void Normalize()
		{
			this = normalized;
		}

		public static Vector3 Lerp(Vector3 inFrom, Vector3 inTo, float inT)
		{
			inT = Math.Clamp(inT, 0.0f, 1.0f);
			return inFrom + (inTo - inFrom) * inT;
		}

		private static float Dot(Vector3 inA, Vector3 inB)
		{
			return inA.x * inB.x + inA.y * inB.y + inA.z * inB.z;
		}

		//! @brief The angle in degrees between two directions.
		public static float Angle(Vector3 inFrom, Vector3 inTo)
		{
			float tDot = Math.Clamp(Dot(inFrom.normalized, inTo.normalized), -1.0f, 1.0f);
			return MathF.Acos(tDot) * 180.0f / MathF.PI;
		}

		internal static Vector3 Scale(Vector3 inA, Vector3 inB)
		{
			return new Vector3(inA.x * inB.x, inA.y * inB.y, inA.z * inB.z);
		}

		public static Vector3 operator +(Vector3 inA, Vector3 inB)
		{
			return new Vector3(inA.x + inB.x, inA.y + inB.y, inA.z + inB.z);
		}

		public static Vector3 operator -(Vector3 inA, Vector3 inB)
		{
			return new Vector3(inA.x - inB.x, inA.y - inB.y, inA.z - inB.z);
		}

		public static Vector3 operator *(Vector3 inA, float inScale)
		{
			return new Vector3(inA.x * inScale, inA.y * inScale, inA.z * inScale);
		}

		public static Vector3 operator /(Vector3 inA, float inDivisor)
		{
			return new Vector3(inA.x / inDivisor, inA.y / inDivisor, inA.z / inDivisor);
		}
	}

	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		internal Quaternion(float inX, float inY, float inZ, float inW)
		{
			x = inX;
			y = inY;
			z = inZ;
			w = inW;
		}

		internal static Quaternion identity
		{
			get { return new Quaternion(0.0f, 0.0f, 0.0f, 1.0f); }
		}

		//! @brief A rotation of z degrees about z, then x about x, then y about y (Unity's order).
		public static Quaternion Euler(float inX, float inY, float inZ)
		{
			float tHalf = MathF.PI / 360.0f;
			Quaternion tX = new Quaternion(MathF.Sin(inX * tHalf), 0.0f, 0.0f, MathF.Cos(inX * tHalf));
			Quaternion tY = new Quaternion(0.0f, MathF.Sin(inY * tHalf), 0.0f, MathF.Cos(inY * tHalf));
			Quaternion tZ = new Quaternion(0.0f, 0.0f, MathF.Sin(inZ * tHalf), MathF.Cos(inZ * tHalf));
			return tY * tX * tZ;
		}

		public static Quaternion Euler(Vector3 inAngles)
		{
			return Euler(inAngles.x, inAngles.y, inAngles.z);
		}

		//! @brief The angles in degrees, 0 to 360, that Euler turns back into this rotation.
		public Vector3 eulerAngles
		{
			get
			{
				float tX = MathF.Asin(Math.Clamp(2.0f * (w * x - y * z), -1.0f, 1.0f));
				float tY = MathF.Atan2(2.0f * (w * y + x * z), 1.0f - 2.0f * (x * x + y * y));
				float tZ = MathF.Atan2(2.0f * (w * z + x * y), 1.0f - 2.0f * (x * x + z * z));
				return new Vector3(Degrees(tX), Degrees(tY), Degrees(tZ));
			}
		}

		private static float Degrees(float inRadians)
		{
			return (inRadians * 180.0f / MathF.PI + 360.0f) % 360.0f;
		}

		//! @brief Blends from inFrom to inTo along the shorter way and normalises the result.
		public static Quaternion Lerp(Quaternion inFrom, Quaternion inTo, float inT)
		{
			inT = Math.Clamp(inT, 0.0f, 1.0f);
			float tSign = inFrom.x * inTo.x + inFrom.y * inTo.y + inFrom.z * inTo.z + inFrom.w * inTo.w < 0.0f ? -1.0f : 1.0f;
			Quaternion tResult = new Quaternion(
				inFrom.x + (tSign * inTo.x - inFrom.x) * inT,
				inFrom.y + (tSign * inTo.y - inFrom.y) * inT,
				inFrom.z + (tSign * inTo.z - inFrom.z) * inT,
				inFrom.w + (tSign * inTo.w - inFrom.w) * inT);
			float tLength = MathF.Sqrt(tResult.x * tResult.x + tResult.y * tResult.y + tResult.z * tResult.z + tResult.w * tResult.w);
			return new Quaternion(tResult.x / tLength, tResult.y / tLength, tResult.z / tLength, tResult.w / tLength);
		}

		internal static Quaternion Inverse(Quaternion inRotation)
		{
			return new Quaternion(-inRotation.x, -inRotation.y, -inRotation.z, inRotation.w);
		}

		public static Quaternion operator *(Quaternion inA, Quaternion inB)
		{
			return new Quaternion(
				inA.w * inB.x + inA.x * inB.w + inA.y * inB.z - inA.z * inB.y,
				inA.w * inB.y + inA.y * inB.w + inA.z * inB.x - inA.x * inB.z,
				inA.w * inB.z + inA.z * inB.w + inA.x * inB.y - inA.y * inB.x,
				inA.w * inB.w - inA.x * inB.x - inA.y * inB.y - inA.z * inB.z);
		}

		//! @brief Rotates a vector.
		public static Vector3 operator *(Quaternion inRotation, Vector3 inVector)
		{
			Vector3 tAxis = new Vector3(inRotation.x, inRotation.y, inRotation.z);
			Vector3 tCross = Cross(tAxis, inVector);
			return inVector + tCross * (2.0f * inRotation.w) + Cross(tAxis, tCross) * 2.0f;
		}

		private static Vector3 Cross(Vector3 inA, Vector3 inB)
		{
			return new Vector3(inA.y * inB.z - inA.z * inB.y, inA.z * inB.x - inA.x * inB.z, inA.x * inB.y - inA.y * inB.x);
		}
	}
}
