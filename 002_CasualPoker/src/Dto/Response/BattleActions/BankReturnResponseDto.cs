/*
 * Parses a bank-return event into a BankReturnData. It holds the acting user id from the base
 * class and the "cash", "bank" and "return" values, each sent as a numeric string.
 */
using CasualPoker.Model;
using CasualPoker.Model.Battle.Money;
using TinyJSON;

namespace CasualPoker.Dto.Response.BattleActions
{
    public class BankReturnResponseDto : BaseActionResponseDto
    {
        public BankReturnResponseDto(Variant data) : base(CommandType.EClientCommand.GameBankReturn, data)
        {
            this.data = new BankReturnData(this.userId, int.Parse((string) data["cash"]),
                int.Parse((string) data["bank"]),
                int.Parse((string) data["return"]));
        }

        public BankReturnData data { get; private set; }
    }
}
