using System;
using System.Collections.Generic;

namespace NorleTia.Analytics
{
    /// <summary>
    /// The game's analytics events. There is no analytics service here: each event goes to the
    /// OnEvent listeners (the game's analytics controller logs them) with its name and parameters.
    /// </summary>
    public static class TrackGameEvent
    {
        private const string TARGET_LEVEL_REACHED = "target_level_reached";
        private const string TUTORIAL_COMPLETE = "tutorial_complete";
        private const string IN_APP_PURCHASE = "in_app_purchase";

        /// <summary>
        /// Event name and its parameters.
        /// </summary>
        public static event Action<string, Dictionary<string, object>> OnEvent;

        public static void LogTargetLevelReached()
        {
            Track(TARGET_LEVEL_REACHED, new Dictionary<string, object>());
        }

        public static void LogTutorialComplete()
        {
            Track(TUTORIAL_COMPLETE, new Dictionary<string, object>());
        }

        /// <param name="coins">The money the purchase gives.</param>
        /// <param name="price">The store price.</param>
        /// <param name="hash">Identifies the purchase to the game server.</param>
        public static void LogInAppPurchase(string sku, int coins, double price, string currency, string hash)
        {
            Track(IN_APP_PURCHASE, new Dictionary<string, object>
            {
                { "sku", sku },
                { "coins", coins },
                { "price", price },
                { "currency", currency },
                { "hash", hash }
            });
        }

        private static void Track(string eventName, Dictionary<string, object> parameters)
        {
            OnEvent.Fire(eventName, parameters);
        }
    }
}
