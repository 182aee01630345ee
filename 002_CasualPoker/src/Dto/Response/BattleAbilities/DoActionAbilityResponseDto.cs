/*
 * Builds the abilities a player can use from an action response. Each entry of "actions" and the
 * single "abilityNext" object go through the shared ability parser with the acting user's id. The
 * results are wrapped in one PlayerAbilities.
 */
using CasualPoker.Dto.Response.BattleActions;
using CasualPoker.Model;
using CasualPoker.Model.Battle.Ability;
using TinyJSON;

namespace CasualPoker.Dto.Response.BattleAbilities
{
    public class DoActionAbilityResponseDto : BaseActionResponseDto
    {
        public readonly PlayerAbilities playerAbilities;

        public DoActionAbilityResponseDto(Variant jsonData, IParseContext pc) : base(
            CommandType.EClientCommand.DoActionAbility, jsonData)
        {
            ProxyArray abilitiesArr = jsonData["actions"] as ProxyArray;

            BattleAbility[] abilities = new BattleAbility[abilitiesArr.Count];
            for (int i = 0; i < abilitiesArr.Count; i++)
            {
                // this.userId is already set by the base constructor, which runs before this body,
                // so each ability is parsed against the acting user.
                abilities[i] = BattleAbilitiesParseUtils.ParseAbility(abilitiesArr[i] as ProxyObject, pc, this.userId);
            }

            BattleAbility nextAbilityData =
                BattleAbilitiesParseUtils.ParseAbility(jsonData["abilityNext"] as ProxyObject, pc, this.userId);

            playerAbilities = new PlayerAbilities(nextAbilityData, abilities);
        }
    }
}
