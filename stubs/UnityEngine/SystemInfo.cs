// Stand-in for Unity's SystemInfo (UnityEngine): facts of this machine; no graphics device.
using System;

namespace UnityEngine {
    public static class SystemInfo {
        public static string deviceModel { get { return "PC"; } }
        public static string deviceName { get { return Environment.MachineName; } }
        public static DeviceType deviceType { get { return DeviceType.Desktop; } }
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
        public static int processorCount { get { return Environment.ProcessorCount; } }
        /// <summary>
        /// Unity gives the processor's name; this stub gives only x64 or x86, depending on whether
        /// the operating system is 64-bit.
        /// </summary>
        public static string processorType { get { return Environment.Is64BitOperatingSystem ? "x64" : "x86"; } }
        /// <summary>
        /// Unity reports system memory in megabytes; this stub always gives 0.
        /// </summary>
        public static int systemMemorySize { get { return 0; } }
        public static string graphicsDeviceName { get { return "Null Device"; } }
        public static string graphicsDeviceVendor { get { return string.Empty; } }
        public static string graphicsDeviceVersion { get { return "NULL 1.0 [1.0]"; } }
        public static int graphicsMemorySize { get { return 0; } }
        public static int graphicsShaderLevel { get { return 0; } }
        public static int maxTextureSize { get { return 0; } }
        public static NPOTSupport npotSupport { get { return NPOTSupport.None; } }
        public static int supportedRenderTargetCount { get { return 0; } }
        public static bool supports3DTextures { get { return false; } }
    }

    public enum DeviceType { Unknown = 0, Handheld = 1, Console = 2, Desktop = 3 }

    public enum NPOTSupport { None = 0, Restricted = 1, Full = 2 }
}
