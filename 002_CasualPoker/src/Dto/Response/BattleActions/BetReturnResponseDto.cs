/*
 * Parses a bet-return event into a BetReturnData with the acting user id and the "cash", "bets"
 * and "return" values, each parsed from a numeric string.
 */
using CasualPoker.Model;
using CasualPoker.Model.Battle.Money;
using TinyJSON;

namespace CasualPoker.Dto.Response.BattleActions
{
    public class BetReturnResponseDto : BaseActionResponseDto
    {
        public BetReturnResponseDto(Variant data) : base(CommandType.EClientCommand.GameBetReturn, data)
        {
            this.data = new BetReturnData(this.userId, int.Parse((string) data["cash"]), int.Parse((string) data["bets"]), int.Parse((string) data["return"]));
        }
        
        public BetReturnData data { get; private set; }
    }
}
