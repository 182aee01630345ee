/*
 * Confirms a game start with the given opponent.
 */
using static CasualPoker.Model.CommandType;

namespace CasualPoker.Dto.Request.Lobby
{
    public class GameStartUserConfirmRequestDto : GameUserBaseRequestDto
    {
        public GameStartUserConfirmRequestDto(int opponentId)
            : base(EServerCommand.GameStartUserConfim, opponentId)
        {

        }
    }
}
