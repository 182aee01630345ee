/*
 * Holds a player's current abilities and the next one, with value equality and two copy
 * operations. Clone copies the array, so slots can change independently while the ability objects
 * stay shared. CloneWithDisabledAbilities empties the slot holding a given ability id and replaces
 * every other ability, the next one included, with a disabled copy.
 */
namespace CasualPoker.Model.Battle.Ability {
  public class PlayerAbilities {
    public readonly BattleAbility nextAbilityData;
    public readonly BattleAbility[] currentAbilities;

    public PlayerAbilities(BattleAbility nextAbilityData, BattleAbility[] currentAbilities) {
      this.nextAbilityData = nextAbilityData;
      this.currentAbilities = currentAbilities;
    }

    public override bool Equals(object obj) {
      var oth = obj as PlayerAbilities;
      if (oth == null) {
        return false;
      }

      // Handles a null nextAbilityData, which CloneWithDisabledAbilities may produce for the
      // next ability.
      return object.Equals(nextAbilityData, oth.nextAbilityData)
             && EqualHelper.AreEqual(currentAbilities, oth.currentAbilities);
    }

    public override int GetHashCode() {
      // The hash mixes only the next ability and the slot count times 997, so three slots and no
      // next ability give 2991.
      return (nextAbilityData != null ? nextAbilityData.GetHashCode() : 0) ^ currentAbilities.Length * 997;
    }

    public PlayerAbilities Clone() {
      return new PlayerAbilities(nextAbilityData, new System.Collections.Generic.List<BattleAbility>(currentAbilities).ToArray());
    }

    public PlayerAbilities CloneWithDisabledAbilities(string deletedAbilityId) {
      var abilities = new System.Collections.Generic.List<BattleAbility>(currentAbilities).ToArray();
      for (var i = 0; i < abilities.Length; i++) {
        // Null slots, including any emptied by an earlier call, stay null.
        if (abilities[i] == null) {
          continue;
        }

        // Every slot holding the deleted id is emptied, not just the first.
        if (abilities[i].ability.id == deletedAbilityId) {
          abilities[i] = null;
        } else {
          abilities[i] = abilities[i].CloneAsDisabled();
        }
      }

      BattleAbility nextAbility = null;
      if (nextAbilityData != null) {
        nextAbility = nextAbilityData.CloneAsDisabled();
      }
      
      return new PlayerAbilities(nextAbility, abilities);
    }
  }
}
