/*
 * Game action request for folding, with only the game id.
 */
using static CasualPoker.Model.CommandType;
using TinyJSON;

namespace CasualPoker.Dto.Request.GameActions
{
    public class FoldRequestDto : BaseGameRequestDto
    {
        public FoldRequestDto(string gameId) : base(EServerCommand.GameActionFold, gameId)
        {

        }
    }
}
