/*
 * Wraps another ability's data, tagged as nested, and returns it from the GetNestedAbility
 * override so callers can reach it through the base type.
 */
using CasualPoker.Model.Ability;

namespace CasualPoker.Model.Battle.Ability.Params {
  public class NestedAbilityParams : BaseAbilityParams {
    public readonly AbilityData nestedAbility;

    public NestedAbilityParams(AbilityData na) : base(EAbilityParams.AbilityNested) {
      nestedAbility = na;
    }

    public override AbilityData GetNestedAbility() {
      return nestedAbility;
    }
  }
}
