using System;
using System.Diagnostics;

/// <summary>
/// Development checks and logging that go to the engine log.
/// </summary>
public static class DebugUtils {
    private static readonly Stopwatch s_timer = Stopwatch.StartNew();

    /// <summary>
    /// A failed check is logged as an error; execution goes on.
    /// </summary>
    public static void Assert(bool condition, string message = null) {
        if (!condition) {
            UnityEngine.Debug.LogError("[Assert] " + (message ?? "assertion failed"));
        }
    }

    public static void Log(string message) {
        UnityEngine.Debug.Log(message);
    }

    public static void LogException(string message) {
        UnityEngine.Debug.LogError(message);
    }

    /// <summary>
    /// Prefixes the message with the seconds since the first use of DebugUtils.
    /// </summary>
    public static void LogWithTimer(string message) {
        UnityEngine.Debug.Log(string.Format("[{0:0.000}] {1}", s_timer.Elapsed.TotalSeconds, message));
    }
}
