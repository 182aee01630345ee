using UnityEngine;

namespace NorleTia
{
    /// <summary>
    /// Project log on top of the engine log. Messages are formatted only when arguments are given,
    /// so a plain message may contain braces.
    /// </summary>
    public static class Log
    {
        public static void Trace(string message, params object[] args)
        {
            Debug.Log(Format(message, args));
        }

        public static void Warning(string message, params object[] args)
        {
            Debug.LogWarning(Format(message, args));
        }

        public static void Error(string message, params object[] args)
        {
            Debug.LogError(Format(message, args));
        }

        /// <summary>
        /// A trace line tagged with its source, e.g. "[AvatarDownloader] DownloadImage: url".
        /// </summary>
        public static void Write(string tag, string message, params object[] args)
        {
            Debug.Log("[" + tag + "] " + Format(message, args));
        }

        private static string Format(string message, object[] args)
        {
            if (args == null || args.Length == 0)
            {
                return message;
            }
            return string.Format(message, args);
        }
    }
}
