/*
 * Base for lobby requests aimed at one other user, carrying that user's id as opponentId.
 */
using static CasualPoker.Model.CommandType;

namespace CasualPoker.Dto.Request.Lobby
{
    public class GameUserBaseRequestDto : BaseRequestDto
    {
        public int opponentId;

        public GameUserBaseRequestDto(EServerCommand cmd, int opponentId)
            : base(cmd)
        {
            this.opponentId = opponentId;
        }
    }
}
