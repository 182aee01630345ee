/*
 * Response for the ClanUsersStatus command: it reads the clan id, the list type and the member
 * list, and turns the list into ClanPlayerData through ClanParseUtils.ParseUsers.
 */
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Model.Clans;
using static CasualPoker.Model.CommandType;
using TinyJSON;

namespace CasualPoker.Dto.Response.Clans
{
  public class ClanUsersStatusResponseDto : ResponseDto
  {
    public readonly int idClan;
    public readonly EListType listType;
    public readonly ClanPlayerData[] users;

    public ClanUsersStatusResponseDto(Variant json)
      : base(EClientCommand.ClanUsersStatus)
    {
      idClan = json["idClan"];
      listType = json["listType"].AsEnum<EListType>();
      // When "list" is not an array, ParseUsers gets null, logs the error and leaves users null.
      users = ClanParseUtils.ParseUsers(json["list"] as ProxyArray);
    }
  }
}
