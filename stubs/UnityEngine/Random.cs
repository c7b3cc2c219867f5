// Stand-in for Unity's Random: random numbers from one shared System.Random.
using System;

namespace UnityEngine
{
	public static class Random
	{
		static readonly System.Random rng = new System.Random();

		// 0..1, both ends included
		public static float value { get { return rng.Next(0, (1 << 24) + 1) / (float)(1 << 24); } }

		// min and max both included
		public static float Range(float min, float max) { return min + (max - min) * value; }

		// max excluded; min when the range is empty
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
	}
}
