// Stand-in for the Unity engine: random numbers.
using System;

namespace UnityEngine
{
    public static class Random
    {
        private static int _seed = Environment.TickCount;
        private static System.Random _rng = new System.Random(_seed);

        /// <summary>
        /// The same seed repeats a sequence here, but System.Random's, not the one Unity gives for
        /// that seed.
        /// </summary>
        public static int seed
        {
            get { return _seed; }
            set
            {
                _seed = value;
                _rng = new System.Random(value);
            }
        }

        public static float value
        {
            // Next() is in [0, int.MaxValue - 1], so this covers [0, 1] with both ends.
            get { return (float)(_rng.Next() / (double)(int.MaxValue - 1)); }
        }

        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        public static int Range(int min, int max)
        {
            if (max <= min)
            {
                return min;
            }
            return _rng.Next(min, max);
        }
    }
}
