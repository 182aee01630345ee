using GooglePlayGames.BasicApi;

namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// <summary>
    /// A class containing information about the player. This extends the
    /// PlayGamesUserProfile class.
    /// </summary>
    public class Player : PlayGamesUserProfile
    {
        /// <summary>
        /// Only code in this assembly can create players.
        /// </summary>
        internal Player(string displayName, string playerId, string avatarUrl) : base(displayName, playerId, avatarUrl)
        {
        }
    }
}
