/*
 * Confirmation that sends the chosen card names with their rank changes, under "cards" and
 * "ranksDelta".
 */
namespace CasualPoker.Dto.Request.Abilities.Confirm
{
    public class ChangeCardCommonRankRequestDto : BaseConfirmAbilityRequestDto
    {
        public ChangeCardCommonRankRequestDto(string gameId, string abilityName, string[] cards, int[] ranks)
            : base(gameId, abilityName)
        {
            abilityParams["cards"] = cards;
            abilityParams["ranksDelta"] = ranks;
        }
    }
}
