// Stand-in for the Unity engine (UnityEngine): random numbers from a seedable generator. Nothing is drawn or heard.
using System;

namespace UnityEngine
{
    public static class Random
    {
        internal const int DefaultSeed = 0;
        static System.Random rng = new System.Random(DefaultSeed);

        internal static void Seed(int seed)
        {
            rng = new System.Random(seed);
        }

        // min inclusive, max exclusive (min when they are equal).
        public static int Range(int min, int max)
        {
            if (max > min)
            {
                return (int)(min + rng.NextInt64((long)max - min));
            }
            if (max < min)
            {
                return (int)(min - rng.NextInt64((long)min - max));
            }
            return min;
        }

        // Both ends inclusive.
        public static float Range(float min, float max)
        {
            return min + (float)(rng.Next(0, int.MaxValue) / (double)(int.MaxValue - 1)) * (max - min);
        }

        internal static float value
        {
            get { return Range(0f, 1f); }
        }

        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    if (v.sqrMagnitude <= 1f)
                    {
                        return v;
                    }
                }
            }
        }
    }
}
