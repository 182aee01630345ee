/*
 * Common base for battle action responses: it passes the command type to ResponseDto and parses
 * the acting player's id from the "userId" string field.
 */
using CasualPoker.Model;
using TinyJSON;

namespace CasualPoker.Dto.Response.BattleActions
{
    public class BaseActionResponseDto : ResponseDto
    {
        public readonly int userId;

        public BaseActionResponseDto(CommandType.EClientCommand cmd, Variant data) : base(cmd)
        {
            this.userId = int.Parse((string) data["userId"]);
        }
    }
}
