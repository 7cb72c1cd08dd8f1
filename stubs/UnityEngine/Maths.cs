// Stand-in for UnityEngine's maths types (Mathf, Random, Color, Color32, Rect, Matrix4x4): the engine is not rebuilt.
namespace UnityEngine
{
	//! @brief The float helpers the game calls.
	public static class Mathf
	{
		public static float Abs(float inValue)
		{
			return System.Math.Abs(inValue);
		}

		public static int Abs(int inValue)
		{
			return System.Math.Abs(inValue);
		}

		public static float Min(float inA, float inB)
		{
			return inA < inB ? inA : inB;
		}

		public static float Max(float inA, float inB)
		{
			return inA > inB ? inA : inB;
		}

		public static int Max(int inA, int inB)
		{
			return inA > inB ? inA : inB;
		}

		public static float Clamp(float inValue, float inMin, float inMax)
		{
			if (inValue < inMin)
			{
				return inMin;
			}
			if (inValue > inMax)
			{
				return inMax;
			}
			return inValue;
		}

		//! @brief Lerp with t clamped to 0..1, as Unity does.
		public static float Lerp(float inFrom, float inTo, float inT)
		{
			return inFrom + (inTo - inFrom) * Clamp(inT, 0.0f, 1.0f);
		}

		public static int FloorToInt(float inValue)
		{
			return (int)System.Math.Floor(inValue);
		}

		public static int CeilToInt(float inValue)
		{
			return (int)System.Math.Ceiling(inValue);
		}
	}

	//! @brief Random numbers from a fixed seed so runs repeat.
	public static class Random
	{
		private const int kSeed = 12345;
		private static System.Random mGenerator = new System.Random(kSeed);

		//! @brief Start the sequence again from the fixed seed (a fresh process).
		internal static void Reset()
		{
			mGenerator = new System.Random(kSeed);
		}

		//! @brief An int from inMin up to but not including inMax (inMin when the range is empty).
		public static int Range(int inMin, int inMax)
		{
			return inMax > inMin ? mGenerator.Next(inMin, inMax) : inMin;
		}

		//! @brief A float from inMin to inMax, both included.
		public static float Range(float inMin, float inMax)
		{
			float t = mGenerator.Next(0x1000001) / (float)0x1000000;
			return inMin + (inMax - inMin) * t;
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float inR, float inG, float inB)
		{
			r = inR;
			g = inG;
			b = inB;
			a = 1.0f;
		}

		public static Color white
		{
			get { return new Color(1.0f, 1.0f, 1.0f); }
		}
	}

	//! @brief A pixel; no file reads its channels.
	public struct Color32
	{
	}

	public struct Rect
	{
	}

	public struct Matrix4x4
	{
	}
}
