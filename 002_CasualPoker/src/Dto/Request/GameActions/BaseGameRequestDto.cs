/*
 * Base for in-game requests: the command plus the id of the game it applies to.
 */
using static CasualPoker.Model.CommandType;

namespace CasualPoker.Dto.Request.GameActions
{
    public class BaseGameRequestDto : BaseRequestDto
    {
        public string gameId;
        
        public BaseGameRequestDto(EServerCommand cmd, string gameId) : base(cmd)
        {
            this.gameId = gameId;
        }
    }
}
