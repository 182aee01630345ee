/*
 * Confirmation that names a suit, sent as a plain string under the "suit" key.
 */
namespace CasualPoker.Dto.Request.Abilities.Confirm
{
    public class RemoveSuitAbilityRequestDto : BaseConfirmAbilityRequestDto
    {
        public RemoveSuitAbilityRequestDto(string gameId, string abilityName, string suit)
            : base(gameId, abilityName)
        {
            abilityParams["suit"] = suit;
        }
    }
}
