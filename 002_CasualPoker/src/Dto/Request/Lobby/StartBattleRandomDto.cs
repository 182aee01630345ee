/*
 * Parameterless request to start a random battle.
 */
using static CasualPoker.Model.CommandType;

namespace CasualPoker.Dto.Request.Lobby
{
    public class StartBattleRandomDto : BaseRequestDto
    {
        public StartBattleRandomDto()
            : base(EServerCommand.StartRandomBattle)
        {
        }
    }
}
