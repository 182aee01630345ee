/*
 * Root of ability parameter sets, tagged with a params type. GetNestedAbility returns null unless
 * a subclass wraps another ability.
 */
using CasualPoker.Model.Ability;

namespace CasualPoker.Model.Battle.Ability.Params {
  public abstract class BaseAbilityParams {
    public readonly EAbilityParams paramsType;

    public BaseAbilityParams(EAbilityParams pt) {
      paramsType = pt;
    }
    
    public virtual AbilityData GetNestedAbility() {
      return null;
    }
  }
}
