/*
 * A give-up message carries only the acting user id, which the base class parses.
 */
using CasualPoker.Model;
using TinyJSON;

namespace CasualPoker.Dto.Response.BattleActions
{
    public class UserGiveupResponseDto : BaseActionResponseDto
    {
        public UserGiveupResponseDto(Variant data) : base(CommandType.EClientCommand.UserGiveup, data)
        {
        }
    }
}
