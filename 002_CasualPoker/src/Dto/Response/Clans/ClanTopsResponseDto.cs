/*
 * Clan list response for the ClanTops command: ClanInfosResponseDto parses the payload, and this
 * class adds the "type" field as a ClanTopsType.
 */
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Model.Clans;
using static CasualPoker.Model.CommandType;
using TinyJSON;

namespace CasualPoker.Dto.Response.Clans
{
  public class ClanTopsResponseDto : ClanInfosResponseDto
  {
    public readonly ClanTopsType topType;

    public ClanTopsResponseDto(Variant json)
      : base(EClientCommand.ClanTops, json)
    {
      // This runs after the base constructor has already parsed the same json.
      topType = json["type"].AsEnum<ClanTopsType>();
    }
  }
}
