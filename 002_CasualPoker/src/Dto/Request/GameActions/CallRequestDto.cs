/*
 * Game action request for calling, with only the game id.
 */
using static CasualPoker.Model.CommandType;

namespace CasualPoker.Dto.Request.GameActions
{
    public class CallRequestDto : BaseGameRequestDto
    {
        public CallRequestDto(string gameId) : base(EServerCommand.GameActionCall, gameId)
        {

        }
    }
}
