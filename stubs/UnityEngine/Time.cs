// Stand-in for Unity's Time (UnityEngine): frame time kept by EngineHost.Step.
using System.Diagnostics;

namespace UnityEngine {
    public static class Time {
        private static Stopwatch s_clock = Stopwatch.StartNew();

        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static int frameCount { get; private set; }
        public static float realtimeSinceStartup { get { return (float)s_clock.Elapsed.TotalSeconds; } }

        internal static void Advance(float unscaledDelta) {
            if (unscaledDelta < 0f) { unscaledDelta = 0f; }
            frameCount++;
            unscaledDeltaTime = unscaledDelta;
            unscaledTime += unscaledDelta;
            // There is no timeScale and no maximumDeltaTime cap as in Unity, so scaled time always
            // equals unscaled time.
            deltaTime = unscaledDelta;
            time += deltaTime;
        }

        internal static void ResetClock() {
            s_clock = Stopwatch.StartNew();
            time = deltaTime = unscaledTime = unscaledDeltaTime = 0f;
            frameCount = 0;
        }
    }
}
