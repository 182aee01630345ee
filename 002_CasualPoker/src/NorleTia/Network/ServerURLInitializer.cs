using System;
using UnityEngine;

namespace NorleTia.Network
{
    /// <summary>
    /// Finds the game server address for a project and client version. Here the address comes
    /// from the CASUALPOKER_SERVER_URL environment variable; when it is unset or empty serverUrl
    /// stays empty, and the caller keeps its own default.
    /// </summary>
    public class ServerURLInitializer
    {
        public const string SERVER_URL_VARIABLE = "CASUALPOKER_SERVER_URL";

        public event Action OnComplete;

        public string serverUrl { get; private set; }

        public bool inProgress { get; private set; }

        public bool isCompleted { get; private set; }

        /// <summary>
        /// Completes inside the call, so subscribe to OnComplete first.
        /// </summary>
        public void Run(string project, string version, bool isTestMode)
        {
            inProgress = true;
            isCompleted = false;

            string url = Environment.GetEnvironmentVariable(SERVER_URL_VARIABLE);
            serverUrl = string.IsNullOrEmpty(url) ? null : url.Trim();
            Debug.Log(string.Format("[ServerURLInitializer] {0} {1}{2}: {3}", project, version,
                isTestMode ? " (test)" : "", serverUrl ?? "no " + SERVER_URL_VARIABLE + " set"));

            inProgress = false;
            isCompleted = true;
            OnComplete.Fire();
        }
    }
}
