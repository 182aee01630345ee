/*
 * A fold action carries only the acting user id, which the base class parses.
 */
using CasualPoker.Model;
using TinyJSON;

namespace CasualPoker.Dto.Response.BattleActions
{
    public class FoldResponseDto : BaseActionResponseDto
    {
        public FoldResponseDto(Variant data) : base(CommandType.EClientCommand.GameActionFold, data)
        {
        }
    }
}
