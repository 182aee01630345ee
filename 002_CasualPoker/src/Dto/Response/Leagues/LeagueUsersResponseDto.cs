/*
 * League member list response: the command comes from the caller, so one class serves every
 * command that returns this shape; "idLeagueStarted" is optional.
 */
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Model.Ratings;
using static CasualPoker.Model.CommandType;
using TinyJSON;

namespace CasualPoker.Dto.Response.Leagues
{
  public class LeagueUsersResponseDto : ResponseDto
  {
    public LeaguePlayerData[] users;
    public int leagueListId;

    public LeagueUsersResponseDto(EClientCommand cmd, Variant json) : base(cmd)
    {
      leagueListId = (json as ProxyObject).GetValueSave<int>("idLeagueStarted");
      users = ProfileScreenParseUtil.ParseLeaguePlayerDataArr(json["users"] as ProxyArray);
    }
  }
}
