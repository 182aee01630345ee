/*
 * Parses which cards form a poker combination. Board indices come from "cards.board". Per-player
 * indices come from "cards.users", keyed by player id text, for the local user and the rival. The
 * combination name is mapped to ECombination through the enum description, and everything is
 * bundled into a BattleCardsCombinationData.
 */
using System.Linq;
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Model;
using CasualPoker.Model.Battle;
using CasualPoker.Model.Battle.Anim;
using TinyJSON;

namespace CasualPoker.Dto.Response.BattleCommon
{
    public class BattleCardsCombinationDto : ResponseDto
    {
        public readonly BattleCardsCombinationData data;
        
        public BattleCardsCombinationDto(Variant data, IParseContext context) : base(CommandType.EClientCommand.GameCardsCombination)
        {
            ProxyObject cardIndicies = (ProxyObject) data["cards"];
            CardPosition[] boardCards = ParseIndicies(cardIndicies["board"], ECardPlace.Board);

            ProxyObject playerIndicies = (ProxyObject) cardIndicies["users"];
            CardPosition[] userCards = ParseUserIndices(playerIndicies, context.userID, ECardPlace.User);
            CardPosition[] opponentCards = ParseUserIndices(playerIndicies, context.rivalID, ECardPlace.Opponent);

            var combination = EnumUtils.GetValueFromDescription<ECombination>(data["combination"]);
            
            this.data = new BattleCardsCombinationData(combination, boardCards, userCards, opponentCards);
        }

        private static CardPosition[] ParseUserIndices(ProxyObject users, int userId, ECardPlace place)
        {
            // A player absent from "users" contributes no cards and gets an empty array rather
            // than an error.
            if (users.TryGetValue(userId.ToString(), out Variant arr))
            {
                return ParseIndicies(arr, place);
            }
            else
            {
                // No cards for given user
                return new CardPosition[0];
            }
        }

        private static CardPosition[] ParseIndicies(Variant arr, ECardPlace place)
        {
            // Each number is an index within the given place; board [0, 2] gives Board positions 0
            // and 2.
            return ((ProxyArray) arr).Select(v => new CardPosition(place, (int) v)).ToArray();
        }
    }
}
