/*
 * Request to apply a named ability within a game, sent as GameApplyAbility with the game id and
 * ability name.
 */
using static CasualPoker.Model.CommandType;
using CasualPoker.Dto.Request.GameActions;

namespace CasualPoker.Dto.Request.Abilities
{
    public class ApplyAbilityRequestDto: BaseGameRequestDto
    {
        public string ability;

        public ApplyAbilityRequestDto(string gameId, string abilityName) : base(EServerCommand.GameApplyAbility, gameId)
        {
            ability = abilityName;

        }
    }
}
