/*
 * Cancels a game start with another user. The id is stored as opponentId.
 */
using static CasualPoker.Model.CommandType;

namespace CasualPoker.Dto.Request.Lobby
{
    public class GameStartUserCancelRequestDto : GameUserBaseRequestDto
    {
        public GameStartUserCancelRequestDto(int id) :
            base(EServerCommand.GameStartUserCancel, id)
        {
        }
    }
}
