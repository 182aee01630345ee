// Stand-in for Google Play Games' PlayGamesClientConfiguration (GooglePlayGames.BasicApi): sign-in options built with a Builder.
namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Builder's RequestIdToken sets the only kept flag; Build copies it into the configuration.
    /// </summary>
    public struct PlayGamesClientConfiguration
    {
        private readonly bool _requestIdToken;

        private PlayGamesClientConfiguration(Builder builder)
        {
            _requestIdToken = builder.requestIdToken;
        }

        public class Builder
        {
            internal bool requestIdToken;

            public Builder RequestIdToken()
            {
                requestIdToken = true;
                return this;
            }

            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration(this);
            }
        }
    }
}
