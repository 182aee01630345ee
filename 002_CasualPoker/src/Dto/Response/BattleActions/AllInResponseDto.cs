/*
 * Reads an all-in action: the bet amount is parsed from the "amount" string, and userCash is fixed
 * at zero rather than read from the message.
 */
using CasualPoker.Model;
using TinyJSON;

namespace CasualPoker.Dto.Response.BattleActions
{
    public class AllInResponseDto : BaseActionResponseDto
    {
        public AllInResponseDto(Variant data) : base(CommandType.EClientCommand.GameActionAllIn, data)
        {
            this.betAmount = int.Parse((string) data["amount"]);
            this.userCash = 0;
        }

        public int userCash { get; private set; }

        public int betAmount { get; private set; }
    }
}
