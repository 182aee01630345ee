/*
 * Raise action carrying the game id and an amount.
 */
using TinyJSON;
using static CasualPoker.Model.CommandType;

namespace CasualPoker.Dto.Request.GameActions
{
    public class RaiseRequestDto : BaseGameRequestDto
    {
        public int amount;

        public RaiseRequestDto(string gameId, int amount) : base(EServerCommand.GameActionRaise, gameId)
        {
            this.amount = amount;
        }
    }
}
