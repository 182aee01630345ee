/*
 * Selection confirmation that also carries a min or max choice. The base constructor adds "cards"
 * first, then "type" is added here.
 */
namespace CasualPoker.Dto.Request.Abilities.Confirm
{
    public class SelectWithMinMaxRequestDto : BaseSelectConfirmAbilityRequestDto
    {
        public SelectWithMinMaxRequestDto(string gameId, string abilityName, BoardOutCards cards, bool isMax)
            : base(gameId, abilityName, cards)
        {
            ShowMinMaxRequestDto.AddMinMax(abilityParams, isMax);
        } 
    }
}
