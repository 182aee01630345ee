/*
 * Sends clan options as the replacement payload. The same constructor serves both creating and
 * editing a clan; only the command differs.
 */
using CasualPoker.Model.Clans;
using static CasualPoker.Model.CommandType;

namespace CasualPoker.Dto.Request.Clans
{
    public class ClanCreateRequestDto : BaseRequestDto
    {
        private ClanCreateRequestDto(EServerCommand command, ClanOptions options) : base(command)
        {
            overrideJsonData = options;
        }

        public static ClanCreateRequestDto Create(ClanOptions co)
        {
            return new ClanCreateRequestDto(EServerCommand.ClanCreate, co);
        }

        public static ClanCreateRequestDto Edit(ClanOptions co)
        {
            return new ClanCreateRequestDto(EServerCommand.ClanEdit, co);
        }
    }
}
