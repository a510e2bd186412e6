// Stand-in for the Unity engine: Random (seedable with InitState; int Range excludes max, float Range includes it).
namespace UnityEngine
{
    public sealed class Random
    {
        private static System.Random s_random = new System.Random();
        public static void InitState(int seed) => s_random = new System.Random(seed);

        public static int Range(int min, int max)
        {
            if (min < max)
            {
                return s_random.Next(min, max);
            }
            if (min == max)
            {
                return min;
            }
            return max + 1 + s_random.Next(min - max);
        }

        public static float Range(float min, float max) => min + (float)s_random.NextDouble() * (max - min);

        internal static void Reset() => s_random = new System.Random();
    }
}
