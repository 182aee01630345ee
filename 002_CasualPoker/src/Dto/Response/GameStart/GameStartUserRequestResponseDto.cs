/*
 * Response for the GameStartUserRequest command: the "opponent" object is parsed into PlayerData
 * through BasicParseUtils.ParsePlayer.
 */
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Model;
using static CasualPoker.Model.CommandType;
using TinyJSON;

namespace CasualPoker.Dto.Response.GameStart
{
  public class GameStartUserRequestResponseDto : ResponseDto
  {
    public readonly PlayerData opponent;

    public GameStartUserRequestResponseDto(Variant data)
      : base(EClientCommand.GameStartUserRequest)
    {
      opponent = BasicParseUtils.ParsePlayer(data["opponent"] as ProxyObject);
    }
  }
}
