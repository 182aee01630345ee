using System;
using System.IO;
using UnityEngine;

namespace CasualPoker.Tests
{
    /// <summary>
    /// A clean engine for one test: its own data folder (PlayerPrefs, device id) and no objects left
    /// from another test. Frames are stepped by hand.
    /// </summary>
    public class EngineScope : IDisposable
    {
        public readonly string dataPath = Path.Combine(Path.GetTempPath(), "cp-tests-" + Guid.NewGuid().ToString("N"));

        public EngineScope()
        {
            Environment.SetEnvironmentVariable("CASUALPOKER_DATA", dataPath);
            Environment.SetEnvironmentVariable("CASUALPOKER_PLAYERPREFS", null);
            EngineHost.Reset();
        }

        /// <summary>Runs n frames of dt seconds each.</summary>
        public void Frames(int n, float dt = 0.1f)
        {
            for (int i = 0; i < n; i++)
                EngineHost.Step(dt);
        }

        /// <summary>Runs frames until the condition holds; false if it still doesn't after the given seconds of game time.</summary>
        public bool FramesUntil(Func<bool> condition, float seconds = 10f, float dt = 0.1f, int realMillisPerFrame = 0)
        {
            for (float t = 0; t < seconds; t += dt)
            {
                if (condition())
                    return true;
                EngineHost.Step(dt);
                if (realMillisPerFrame > 0)
                    System.Threading.Thread.Sleep(realMillisPerFrame);
            }
            return condition();
        }

        public virtual void Dispose()
        {
            EngineHost.Reset();
            try { Directory.Delete(dataPath, true); } catch (IOException) { }
        }
    }
}
