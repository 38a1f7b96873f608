// Stand-in for Unity's Random, backed by System.Random.
using System;

namespace UnityEngine
{
    public static class Random
    {
        static readonly System.Random rng = new System.Random();

        // Both ends inclusive.
        public static float Range(float min, float max)
        {
            return min + (max - min) * (rng.Next(0, 0x1000001) / (float)0x1000000);
        }

        // min inclusive, max exclusive; min when they are equal; (max, min] when max < min.
        public static int Range(int min, int max)
        {
            if (min < max) return rng.Next(min, max);
            if (min == max) return min;
            return min - (int)(rng.NextDouble() * ((long)min - max));
        }
    }
}
