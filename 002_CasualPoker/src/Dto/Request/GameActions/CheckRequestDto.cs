/*
 * Game action request for checking, with only the game id.
 */
using static CasualPoker.Model.CommandType;

namespace CasualPoker.Dto.Request.GameActions
{
    public class CheckRequestDto : BaseGameRequestDto
    {
        public CheckRequestDto(string gameId) : base(EServerCommand.GameActionCheck, gameId)
        {

        }
    }
}
