/*
 * Response for the UsersOnline command. "users" is an object whose values are player objects; its
 * keys are ignored, and each value is parsed with BasicParseUtils.ParsePlayer into a list.
 */
using System.Collections.Generic;
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Model;
using static CasualPoker.Model.CommandType;
using TinyJSON;

namespace CasualPoker.Dto.Response.Lobby
{
  public class GetOnlineUsersResponseDto : ResponseDto
  {
    public List<PlayerData> onlineUsers;

    public GetOnlineUsersResponseDto(Variant data)
      : base(EClientCommand.UsersOnline)
    {
      // The explicit cast throws InvalidCastException if "users" is not an object, and that
      // escapes the constructor.
      this.onlineUsers = GetOnlineUsersFromResponseData((ProxyObject)data["users"]);
    }

    public List<PlayerData> GetOnlineUsersFromResponseData(ProxyObject data)
    {
      List<PlayerData> users = new List<PlayerData>();
      foreach (var userJson in data)
      {
        // A value that is not an object becomes null here before it is passed to ParsePlayer.
        ProxyObject entryJson = userJson.Value as ProxyObject;
        PlayerData playerData = BasicParseUtils.ParsePlayer(entryJson);
        users.Add(playerData);
      }
      return users;
    }
  }
}
