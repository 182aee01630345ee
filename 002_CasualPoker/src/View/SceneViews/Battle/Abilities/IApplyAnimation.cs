using System;

namespace CasualPoker.View.SceneViews.Battle.Abilities
{
	/// <summary>
	/// Animates ability cards being applied; OnApplyComplete reports each card whose animation
	/// has ended.
	/// </summary>
	public interface IApplyAnimation
	{
		event Action<BattleAbilityCardView> OnApplyComplete;

		void ResetAll();

		void OnCardApplied(BattleAbilityCardView cardView);
	}
}
