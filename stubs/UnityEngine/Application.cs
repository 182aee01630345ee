// Stand-in for Unity's Application (UnityEngine): paths, platform, version, quit and the log event of a desktop player.
using System;
using System.IO;
using System.Net.NetworkInformation;

namespace UnityEngine {
    public static class Application {
        /// <summary>Environment variable naming the folder for persistentDataPath.</summary>
        public const string DATA_ENV = "CASUALPOKER_DATA";

        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        internal static bool HasLogListeners { get { return logMessageReceived != null; } }

        /// <summary>
        /// As in Unity, listeners hear logs on the main thread: a log from another thread reaches them on the next frame.
        /// A listener's exception stays with it (written to the console) and never reaches the code that logged.
        /// </summary>
        internal static void RaiseLog(string condition, string stackTrace, LogType type) {
            var handler = logMessageReceived;
            if (handler == null) { return; }
            if (EngineHost.OnLoopThread) {
                Hear(handler, condition, stackTrace, type);
            } else {
                EngineHost.Post(() => Hear(handler, condition, stackTrace, type));
            }
        }

        private static void Hear(LogCallback handler, string condition, string stackTrace, LogType type) {
            foreach (LogCallback listener in handler.GetInvocationList()) {
                try {
                    listener(condition, stackTrace, type);
                } catch (Exception e) {
                    Console.Error.WriteLine("[Application] log listener failed: " + e);
                }
            }
        }

        /// <summary>There is no browser here: the address is written to the log.</summary>
        public static void OpenURL(string url) {
            Debug.Log("[Application] OpenURL " + url + " (no browser here)");
        }

        /// <summary>From CASUALPOKER_DATA, else a CasualPoker folder under the user's local application data.</summary>
        public static string persistentDataPath {
            get {
                var path = Environment.GetEnvironmentVariable(DATA_ENV);
                if (string.IsNullOrEmpty(path)) {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CasualPoker");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static RuntimePlatform platform {
            get {
                switch (Environment.OSVersion.Platform) {
                    case PlatformID.Win32NT: return RuntimePlatform.WindowsPlayer;
                    case PlatformID.MacOSX: return RuntimePlatform.OSXPlayer;
                    default: return RuntimePlatform.LinuxPlayer;
                }
            }
        }

        /// <summary>The version of the program's assembly (Unity's bundle version).</summary>
        public static string version {
            get {
                var entry = System.Reflection.Assembly.GetEntryAssembly();
                var v = entry == null ? null : entry.GetName().Version;
                return v == null ? "1.0" : v.Major + "." + v.Minor + "." + v.Build;
            }
        }

        public static string identifier { get { return "com.casualpoker.standin"; } }
        public static string unityVersion { get { return "stand-in"; } }

        public static NetworkReachability internetReachability {
            get {
                return NetworkInterface.GetIsNetworkAvailable()
                    ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
            }
        }

        public static int targetFrameRate { get; set; } = -1;
        public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.BelowNormal;

        /// <summary>Stops EngineHost.Run after the current frame.</summary>
        public static void Quit() { EngineHost.Quit(); }
    }

    public enum RuntimePlatform {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
        LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
    }

    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

    public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }
}
