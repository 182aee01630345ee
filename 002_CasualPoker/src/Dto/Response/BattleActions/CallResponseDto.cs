/*
 * Reads a call action: the amount from "amount" and the user's cash from "userCash", both numeric
 * strings, plus the user id that the base class parses.
 */
using CasualPoker.Model;
using TinyJSON;

namespace CasualPoker.Dto.Response.BattleActions
{
    public class CallResponseDto : BaseActionResponseDto
    {
        public CallResponseDto(Variant data) : base(CommandType.EClientCommand.GameActionCall, data)
        {
            this.betAmount = int.Parse((string) data["amount"]);
            this.userCash = int.Parse((string) data["userCash"]);
        }

        public int userCash { get; private set; }

        public int betAmount { get; private set; }
    }
}
