/*
 * Adds lookups on a parse context: a player's ability data, found through that player's hero, and
 * the id of the other player in a two-player match.
 */
using CasualPoker.Model.Ability;

namespace CasualPoker.Dto
{
    public static class ParseContextExtentions
    {
        public static AbilityData GetAbility(this IParseContext pc, int playerId, string abilityId)
        {
            var heroId = pc.GetHeroId(playerId);
            return pc.gameData.GetAbilityData(heroId, abilityId);
        }

        /// <summary>
        /// Anything that is not userID maps to userID. For example, with userID 5 and rivalID 9: 5
        /// gives 9, 9 gives 5, and an unknown 7 also gives 5.
        /// </summary>
        public static int GetOppositePlayerId(this IParseContext pc, int playerId)
        {
            if (pc.userID == playerId)
            {
                return pc.rivalID;
            }
            return pc.userID;
        }
    }
}
