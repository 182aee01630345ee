/*
 * Response for the ClanProfile command: its constructor parses the whole payload as one clan
 * through ClanParseUtils.ParseInfo, and any exception from that call leaves the constructor.
 */
using CasualPoker.Model.Clans;
using static CasualPoker.Model.CommandType;
using TinyJSON;

namespace CasualPoker.Dto.Response.Clans
{
  public class ClanProfileResponseDto : ResponseDto
  {
    public readonly ClanInfo clanInfo;

    public ClanProfileResponseDto(Variant json)
      : base(EClientCommand.ClanProfile)
    {
      clanInfo = ClanParseUtils.ParseInfo(json as ProxyObject);
    }
  }
}
