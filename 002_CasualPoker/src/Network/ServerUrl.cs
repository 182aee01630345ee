/*
 * Holds the game server's websocket address for the rest of the client. InitServerURL first sets
 * the release address, then starts an initializer that may replace it. When the initializer
 * reports completion, listeners on OnInitComplete are notified. Before InitServerURL is called,
 * both isInitialized and inProgress return false.
 */
using NorleTia.Network;
using UnityEngine;

namespace CasualPoker.Network {
    public static class ServerUrl {
        public const string RELEASE_SERVER_URL          = "wss://game-api.example/ws-game-api";
        private const  string PROJECT                   = "poker-leagues";

        private static string           sServerURL;
        private static ServerURLInitializer     sURLInitializer;

        public static void InitServerURL() {
            // Set before the initializer runs, so serverURL already has a usable value while the
            // lookup is still in progress or if it returns nothing.
            sServerURL      = RELEASE_SERVER_URL;
            sURLInitializer = new ServerURLInitializer();
            sURLInitializer.OnComplete += OnURLInitComplete;
            // Always false here, so the initializer is always asked for the release setup.
            bool isTestMode = false;
            sURLInitializer.Run(PROJECT, "3.4.10", isTestMode);
        }

        public static event System.Action OnInitComplete;

        public static bool isInitialized {
            get {
                if (sURLInitializer == null)
                    return false;
                return sURLInitializer.isCompleted;
            }
        }

        public static bool inProgress {
            get {
                if (sURLInitializer == null)
                    return false;
                return sURLInitializer.inProgress;
            }
        }

        public static string serverURL {
            get {
                return sServerURL;
            }
        }

        static void OnURLInitComplete() {
            // A null or empty result keeps the address set earlier.
            if (!string.IsNullOrEmpty(sURLInitializer.serverUrl))
                sServerURL = sURLInitializer.serverUrl;

            // Unsubscribed after the first completion, so this handler does not fire again for
            // this initializer.
            sURLInitializer.OnComplete -= OnURLInitComplete;
            OnInitComplete.Fire();
        }
    }
}
