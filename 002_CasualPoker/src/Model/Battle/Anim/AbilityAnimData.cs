/*
 * Animation entry for an applied ability, recording the ability and whether it is on the user's
 * side.
 */
using CasualPoker.Model.Battle.Ability;

namespace CasualPoker.Model.Battle.Anim {
  public class AbilityAnimData : BaseAnimData {
    public readonly BattleAbility ability;
    public readonly bool isUser;

    public AbilityAnimData(BattleAbility ability, bool isUser) : base(EAnimType.AbilityApply) {
      this.ability = ability;
      this.isUser = isUser;
    }
  }
}
