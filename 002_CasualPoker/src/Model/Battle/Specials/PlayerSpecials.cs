/*
 * Pairs a player id with that player's array of PlayerSpecial entries.
 */
namespace CasualPoker.Model.Battle.Specials
{
    public struct PlayerSpecials
    {
        public int playerId;
        public PlayerSpecial[] specials;
    }
}
