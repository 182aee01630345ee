/*
 * Starts a PvP battle of a named game type in the given arena, sent as idArena.
 */
using static CasualPoker.Model.CommandType;

namespace CasualPoker.Dto.Request.Lobby
{
    public class StartPvpBattleRequestDto : BaseRequestDto
    {
        public readonly string gameType;
        public readonly int idArena;

        public StartPvpBattleRequestDto(string gameType, int arenaId) : base(EServerCommand.StartPvpBattle)
        {
            this.gameType = gameType;
            idArena = arenaId;
        }
    }
}
