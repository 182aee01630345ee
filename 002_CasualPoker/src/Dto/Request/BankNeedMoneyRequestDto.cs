/*
 * Reports a shortfall of one money type and amount, together with a caller-supplied place string,
 * under BankNeedMoney.
 */
using CasualPoker.Model;
using static CasualPoker.Model.CommandType;

namespace CasualPoker.Dto.Request
{
    public class BankNeedMoneyRequestDto : BaseRequestDto
    {
        public readonly string place;
        public readonly MoneyData.EType type;
        public readonly int value;

        public BankNeedMoneyRequestDto(MoneyData needMoney, string placeOfMoneyRequest)
            : base(CasualPoker.Model.CommandType.EServerCommand.BankNeedMoney)
        {
            place = placeOfMoneyRequest;
            type = needMoney.type;
            value = needMoney.value;
        }
    }
}
