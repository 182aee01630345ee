/*
 * Parameterless request to close the game.
 */
using static CasualPoker.Model.CommandType;

namespace CasualPoker.Dto.Request.Main
{
    public class GameCloseRequestDto : BaseRequestDto
    {
        public GameCloseRequestDto() : base(EServerCommand.GameClose)
        {
        }
    }
}
