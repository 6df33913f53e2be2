// Part of a plain stand-in of the Unity engine (which does not run here and is not rebuilt),
// providing only what the game's scripts call. Random numbers from one shared System.Random.
using System;

namespace UnityEngine
{
    public static class Random
    {
        private static System.Random rng = new System.Random();

        // 0..1, both ends included.
        public static float value => (float)(rng.Next() / (double)(int.MaxValue - 1));

        // min..max, both ends included.
        public static float Range(float min, float max) => min + (max - min) * value;

        // min included, max excluded; min when max <= min.
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
    }
}
