/*
 * A check action carries nothing beyond the acting user id that the base class parses.
 */
using CasualPoker.Model;
using TinyJSON;

namespace CasualPoker.Dto.Response.BattleActions
{
    public class CheckResponseDto : BaseActionResponseDto
    {
        public CheckResponseDto(Variant data) : base(CommandType.EClientCommand.GameActionCheck, data)
        {
        }
    }
}
