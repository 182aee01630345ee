/*
 * Result records for ability use in battle. One records which player applied which battle ability
 * and the error reported. The other records a player and a hero.
 */
using CasualPoker.Model.Ability;

namespace CasualPoker.Model.Battle.Ability
{
	public struct AppliedAbilityData
	{
		public readonly int playerId;
		public readonly BattleAbility ability;
		public readonly AbilityApplicationError error;
		

		public AppliedAbilityData(int playerId, BattleAbility ability, AbilityApplicationError error)
		{
			this.playerId = playerId;
			this.ability = ability;
			this.error = error;
		}
	}

	public struct AppliedHeroAbilityData
	{
		public readonly int playerId;
		public readonly CasualPoker.Model.Ability.Hero hero;


		public AppliedHeroAbilityData(int playerId, CasualPoker.Model.Ability.Hero hero)
		{
			this.playerId = playerId;
			this.hero = hero;
		}
	}
}
