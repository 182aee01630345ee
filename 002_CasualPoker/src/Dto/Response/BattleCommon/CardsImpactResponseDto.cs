/*
 * Wraps a parsed change to card state for whatever command type the caller passes, delegating the
 * parsing to AdvancedCardParseUtil with the local user id.
 */
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Model;
using CasualPoker.Model.Battle.Impact;
using TinyJSON;

namespace CasualPoker.Dto.Response.BattleCommon
{
    public class CardsImpactResponseDto : ResponseDto
    {
        public readonly CardsStateImpact cardsImpact;

        public CardsImpactResponseDto(CommandType.EClientCommand cmd, Variant data, IParseContext pc) : base(cmd)
        {
            this.cardsImpact = AdvancedCardParseUtil.ParseCardsImpact(data, pc.userID);
        }
    }
}
