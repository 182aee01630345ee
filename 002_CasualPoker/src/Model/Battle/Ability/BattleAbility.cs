/*
 * An ability as it stands in a battle: immutable catalogue data paired with a state. The state
 * holds enablement, use price, card specials, parameters and disable reason. Both clone methods
 * build new objects and keep the unchanged parts.
 */
using CasualPoker.Model.Battle.Ability.Params;
using CasualPoker.Model.Battle.Specials;
using CasualPoker.Model.Ability;

namespace CasualPoker.Model.Battle.Ability 
{
	public class BattleAbility 
	{
		public readonly BattleAbilityState state;
		public readonly AbilityData ability;


		public BattleAbility(BattleAbilityState state, AbilityData ability)
		{
			this.state = state;
			this.ability = ability;
		}

		/// <summary>
		/// Parameters may carry another ability; when they do, its data is shown instead of this
		/// one.
		/// </summary>
		public AbilityData descriptionAbility
		{
			get 
			{
				AbilityData nested = state.GetNestedAbility();
				return nested != null ? nested : ability;
			}
		}

		public bool isHasData
		{
			get {return ability != null;}
		}

		public BattleAbility CloneAsDisabled()
		{
			return new BattleAbility(state.CloneAsDisabled(), ability);
		}

		public BattleAbility CloneWithSpecials(ECardSpecial[] sp)
		{
			return new BattleAbility(state.CloneWithSpecials(sp), ability);
		}
	}

	public class BattleAbilityState
	{
		public readonly bool enabled;
		public readonly AbilityUsePrice usePrice;
		public readonly ECardSpecial[] specials;
		public readonly BaseAbilityParams abilityParams;
		public readonly EDisableReason disableReason;


		public BattleAbilityState(bool enabled, AbilityUsePrice usePrice, ECardSpecial[] specials, BaseAbilityParams ap = null, EDisableReason dr = EDisableReason.undefined)
		{
			this.enabled = enabled;
			this.usePrice = usePrice;
			this.specials = specials;
			this.abilityParams = ap;
			this.disableReason = dr;
		}

		/// <summary>
		/// Whether the ability was used is read from the disable reason, apart from enabled.
		/// </summary>
		public bool wasUsed
		{
			get {return disableReason == EDisableReason.alreadyUse;}
		}

		/// <summary>
		/// Null or empty specials give false without calling Exists.
		/// </summary>
		public bool IsHasSpecial(ECardSpecial cs)
		{
			return specials != null && specials.Length > 0 && specials.Exists(cs);
		}

		public AbilityData GetNestedAbility()
		{
			return abilityParams != null ? abilityParams.GetNestedAbility() : null;
		}

		/// <summary>
		/// Keeps the original disable reason, so a clone of an already used ability still reports
		/// wasUsed.
		/// </summary>
		public BattleAbilityState CloneAsDisabled()
		{
			return new BattleAbilityState(false, usePrice, specials, abilityParams, disableReason);
		}

		public BattleAbilityState CloneWithSpecials(ECardSpecial[] sp)
		{
			return new BattleAbilityState(enabled, usePrice, sp, abilityParams, disableReason);
		}
	}
}
