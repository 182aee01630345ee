/*
 * Request to give up the game, with only the game id.
 */
using static CasualPoker.Model.CommandType;

namespace CasualPoker.Dto.Request.GameActions
{
    public class GiveupRequestDto : BaseGameRequestDto
    {
        public GiveupRequestDto(string gameId) : base(EServerCommand.GameGiveup, gameId)
        {

        }
    }
}
