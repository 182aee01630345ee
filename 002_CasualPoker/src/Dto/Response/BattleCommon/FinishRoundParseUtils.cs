/*
 * Shared round-finish parsing for both the live round result and the history: winners with prizes,
 * and per-player card info for a Cards win.
 */
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Model.Battle;
using TinyJSON;

namespace CasualPoker.Dto.Response.BattleCommon
{
    public class FinishRoundParseUtils
    {
        public static RoundWinner[] ParseWinners(ProxyArray array)
        {
            RoundWinner[] winners = new RoundWinner[array.Count];

            for (int i = 0; i < winners.Length; i++)
            {
                Variant winner = array[i];
                // Id and prize arrive as numeric strings; int.Parse throws on anything else.
                winners[i] = new RoundWinner(int.Parse(winner["id"]), int.Parse(winner["prize"]));
            }

            return winners;
        }

        public static FinishRoundCardInfo[] InitCombinations(ProxyArray array, IParseContext pc)
        {
            FinishRoundCardInfo[] combinations = new FinishRoundCardInfo[array.Count];

            for (int i = 0; i < combinations.Length; i++)
            {
                var element = array[i];

                // Each entry holds the player id, their cards, a rank value and the hand cards,
                // with card ownership resolved against the local user id.
                combinations[i] = new FinishRoundCardInfo(int.Parse(element["userId"]),
                    AdvancedCardParseUtil.ParseArrOfCards(element["cards"], pc.userID),
                    element["rank"],
                    AdvancedCardParseUtil.ParseArrOfCards(element["hand"], pc.userID));
            }

            return combinations;
        }
    }
}
