/*
 * Sends the search filter object itself as the request payload under ClanSearch.
 */
using CasualPoker.Model.Clans;
using static CasualPoker.Model.CommandType;

namespace CasualPoker.Dto.Request.Clans
{
    public class ClanSearchRequestDto : BaseRequestDto
    {
        public ClanSearchRequestDto(ClanSearchFilter filter) : base(EServerCommand.ClanSearch)
        {
            overrideJsonData = filter;
        }
    }
}
