// Stand-in for Google Play Games' PlayGamesPlatform (GooglePlayGames): sign-in that is refused unless a test grants it.
using System;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    /// <summary>
    /// No Play Games service here: Authenticate answers false, unless a test has set
    /// grantSignInForTests, and the answer comes on the frame loop as the real callback would.
    /// Activate makes it Unity's Social.Active, so Social.localUser shows the same sign-in.
    /// </summary>
    public class PlayGamesPlatform : ISocialPlatform
    {
        private static PlayGamesPlatform _instance;

        /// <summary>Stand-in only: set by a test to let Authenticate succeed.</summary>
        public static bool grantSignInForTests;

        public static bool DebugLogEnabled;

        private PlayGamesClientConfiguration _configuration;
        private bool _authenticated;
        private readonly LocalUser _localUser;

        private PlayGamesPlatform()
        {
            _localUser = new LocalUser(this);
        }

        public static PlayGamesPlatform Instance
        {
            get { return _instance ?? (_instance = new PlayGamesPlatform()); }
        }

        public ILocalUser localUser
        {
            get { return _localUser; }
        }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            Instance._configuration = configuration;
        }

        /// <summary>Makes this Unity's active social platform (Social.Active).</summary>
        public static PlayGamesPlatform Activate()
        {
            UnityEngine.Social.Active = Instance;
            if (DebugLogEnabled) Debug.Log("[PlayGamesPlatform] activated");
            return Instance;
        }

        public bool IsAuthenticated()
        {
            return _authenticated;
        }

        public void Authenticate(Action<bool> callback)
        {
            EngineHost.Post(() =>
            {
                _authenticated = grantSignInForTests;
                if (DebugLogEnabled) Debug.Log("[PlayGamesPlatform] sign-in " + (_authenticated ? "granted" : "refused"));
                if (callback != null) callback(_authenticated);
            });
        }

        public void SignOut()
        {
            _authenticated = false;
        }

        /// <summary>The player on this device; no player data here, so the name is empty.</summary>
        private sealed class LocalUser : ILocalUser
        {
            private readonly PlayGamesPlatform _platform;

            public LocalUser(PlayGamesPlatform platform)
            {
                _platform = platform;
            }

            public string userName { get { return string.Empty; } }

            public string id { get { return string.Empty; } }

            public bool authenticated { get { return _platform.IsAuthenticated(); } }

            public void Authenticate(Action<bool, string> callback)
            {
                _platform.Authenticate(b => callback(b, b ? null : "Sign-in refused"));
            }
        }
    }
}
