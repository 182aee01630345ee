/*
 * Request carrying just a clan id, with the command chosen by the caller.
 */
using static CasualPoker.Model.CommandType;

namespace CasualPoker.Dto.Request.Clans
{
    public class ClanRequestDto : BaseRequestDto
    {
        public readonly int idClan;

        public ClanRequestDto(EServerCommand cmd, int idClan) : base(cmd)
        {
            this.idClan = idClan;
        }
    }
}
