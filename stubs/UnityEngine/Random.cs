// Stand-in for Unity's Random (UnityEngine): random numbers from System.Random.
namespace UnityEngine {
    public static class Random {
        private static readonly System.Random s_random = new System.Random();

        /// <summary>Float in [min, max] (both ends inclusive, as Unity).</summary>
        public static float Range(float min, float max) { return min + (float)s_random.NextDouble() * (max - min); }

        /// <summary>Int in [min, max) (max exclusive, as Unity); min when max &lt;= min.</summary>
        public static int Range(int min, int max) { return max <= min ? min : s_random.Next(min, max); }

        public static float value { get { return (float)s_random.NextDouble(); } }
    }
}
