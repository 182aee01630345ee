// Stand-in for Google Play Games' PlayGamesUserProfile (GooglePlayGames): a player's name, id and avatar address.
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesUserProfile : IUserProfile
    {
        protected PlayGamesUserProfile(string displayName, string playerId, string avatarUrl)
        {
            userName = displayName;
            id = playerId;
            AvatarURL = avatarUrl;
        }

        public string userName { get; private set; }

        public string id { get; private set; }

        public string AvatarURL { get; private set; }
    }
}
