/*
 * Response for the GameStartUserStatus command: it parses the author and opponent ids and the
 * status enum from string values.
 */
using System;
using CasualPoker.Model;
using static CasualPoker.Model.CommandType;
using TinyJSON;

namespace CasualPoker.Dto.Response.GameStart
{
  public class GameStartUserStatusResponseDto : ResponseDto
  {
    public readonly EDirectGameStartState status;
    public readonly int opponentId;
    public readonly int authorId;

    public GameStartUserStatusResponseDto(Variant data)
      : base(EClientCommand.GameStartUserStatus)
    {
      // Int32.TryParse leaves the id at 0 when the text is not a valid integer, so a bad "author"
      // value gives authorId 0 without throwing.
      Int32.TryParse(data["author"], out authorId);
      Int32.TryParse(data["opponent"], out opponentId);

      StringUtils.TryParseEnum(data["status"], out status);
    }
  }
}
