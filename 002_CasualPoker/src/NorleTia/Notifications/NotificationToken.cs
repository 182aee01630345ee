using System;

namespace NorleTia.Notifications
{
    /// <summary>
    /// The device's push token. There is no push service here: the token stays empty until the
    /// platform side hands one over through SetToken.
    /// </summary>
    public static class NotificationToken
    {
        private static string s_token;

        /// <summary>
        /// The new token.
        /// </summary>
        public static event Action<string> tokenRefresh;

        /// <summary>
        /// Null until a token was handed over.
        /// </summary>
        public static string token
        {
            get { return s_token; }
        }

        /// <summary>
        /// Asks the player to allow notifications. There is no device to ask here.
        /// </summary>
        public static void AskForPermissions()
        {
        }

        /// <summary>
        /// Called by the platform's push service when it issues a token.
        /// </summary>
        public static void SetToken(string newToken)
        {
            if (s_token == newToken)
            {
                return;
            }

            s_token = newToken;
            tokenRefresh.Fire(newToken);
        }
    }
}
