/*
 * Puts Google Play Games behind the device social-platform interface. Init checks whether the
 * shared PlayGamesPlatform instance is already authenticated and, if not, starts authentication;
 * on both successful paths it calls Activate before reporting true, and a refused authentication
 * reports false. Activate builds a client configuration that requests an ID token, initializes the
 * instance with it, turns on debug logging and activates the platform. SignOut forwards to the
 * same shared instance.
 */
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

namespace NorleTia.Social
{
    /// <summary>
    /// Platform agnostic high level social net interface implementation.
    /// </summary>
    public class AndroidSocialPlatform : IDeviceSocialPlatform
    {
        public AndroidSocialPlatform()
        {
        }

        /// <summary>
        /// A fixed string that is returned every time; it is not read from the platform.
        /// </summary>
        public string userToken { get { return "com.ixvevik.pokerhero.token"; } }

        /// <summary>
        /// onComplete runs on both paths. When already authenticated, the platform
        /// is activated and onComplete is called with true.
        /// </summary>
        public void Init(Action<bool> onComplete)
        {
            var native = PlayGamesPlatform.Instance;
            if (native.IsAuthenticated())
            {
                Activate();
                onComplete.Fire(true);
            }
            else
            {
                // The callback fires later, so onComplete runs asynchronously on this path but
                // synchronously on the already-authenticated path.
                native.Authenticate((b) =>
                    {
                        if (b)
                        {
                            Activate();
                            onComplete.Fire(true);
                        }
                        else
                        {
                            onComplete.Fire(false);
                        }
                    }
                );
            }
        }

        public void SignOut()
        {
            PlayGamesPlatform.Instance.SignOut();
        }

        private void Activate()
        {
            // Activate only runs after authentication has succeeded, so the configuration is
            // applied to an instance that is already signed in.
            var config = new PlayGamesClientConfiguration.Builder().RequestIdToken().Build();
            PlayGamesPlatform.InitializeInstance(config);
            PlayGamesPlatform.DebugLogEnabled = true;

            PlayGamesPlatform.Activate();
        }
    }
}
