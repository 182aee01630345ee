/*
 * Request to resume a battle, carrying only the id of the game to resume.
 */
using TinyJSON;
using CasualPoker.Model;
using static CasualPoker.Model.CommandType;

namespace CasualPoker.Dto.Request.Lobby
{
    public class ResumeBattleRequestDto : BaseRequestDto
    {
        public readonly string gameId;

        public ResumeBattleRequestDto(string gameId) : base(EServerCommand.ResumeBattle)
        {
            this.gameId = gameId;
        }
    }
}
