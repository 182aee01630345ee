/*
 * Confirmation for picking a rank. The rank is sent as the string returned by
 * EnumUtils.GetDescription, not as the enum's number.
 */
using static CasualPoker.Model.Battle.Card;

namespace CasualPoker.Dto.Request.Abilities.Confirm
{
    public class RankChooseRequestDto : BaseConfirmAbilityRequestDto
    {
        public RankChooseRequestDto(string gameId, string abilityName, EValue rank)
            : base(gameId, abilityName)
        {
            abilityParams["rank"] = EnumUtils.GetDescription(rank);
        }
    }
}
