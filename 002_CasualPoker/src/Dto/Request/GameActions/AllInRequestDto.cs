/*
 * Game action request for going all in, with only the game id.
 */
using static CasualPoker.Model.CommandType;

namespace CasualPoker.Dto.Request.GameActions
{
    public class AllInRequestDto : BaseGameRequestDto
    {
        public AllInRequestDto(string gameId) : base(EServerCommand.GameActionAllIn, gameId)
        {

        }
    }
}
