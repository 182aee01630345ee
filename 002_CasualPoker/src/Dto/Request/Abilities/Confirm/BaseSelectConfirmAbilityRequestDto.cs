/*
 * Confirmation that sends a card selection, stored under the "cards" key, for abilities that
 * select cards.
 */
namespace CasualPoker.Dto.Request.Abilities.Confirm
{
    public class BaseSelectConfirmAbilityRequestDto : BaseConfirmAbilityRequestDto
    {
        public BaseSelectConfirmAbilityRequestDto(string gameId, string abilityName, BoardOutCards cards)
            : base(gameId, abilityName)
        {
            abilityParams["cards"] = cards;
        }
    }
}
