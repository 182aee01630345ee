/*
 * Asks the given opponent to start a game.
 */
using static CasualPoker.Model.CommandType;

namespace CasualPoker.Dto.Request.Lobby
{
    public class GameStartUserRequestDto : GameUserBaseRequestDto
    {
        public GameStartUserRequestDto(int opponentId)
            : base(EServerCommand.GameStartUserRequest, opponentId)
        {
        }
    }
}
