/*
 * Reads a raise action: the amount from "amount" and the user's cash from "userCash", both numeric
 * strings, plus the user id from the base class.
 */
using CasualPoker.Model;
using TinyJSON;

namespace CasualPoker.Dto.Response.BattleActions
{
    public class RaiseResponseDto : BaseActionResponseDto
    {
        public RaiseResponseDto(Variant data) : base(CommandType.EClientCommand.GameActionRaise, data)
        {
            this.betAmount = int.Parse((string) data["amount"]);
            this.userCash = int.Parse((string) data["userCash"]);
        }
        
        public int userCash { get; private set; }
        public int betAmount { get; private set; }
    }
}
