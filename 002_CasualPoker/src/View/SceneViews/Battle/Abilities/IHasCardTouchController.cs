namespace CasualPoker.View.SceneViews.Battle.Abilities
{
	/// <summary>
	/// A card view that takes touches through a BattleAbilityCardTouchController.
	/// </summary>
	public interface IHasCardTouchController
	{
		BattleAbilityCardTouchController touchController { get; }
	}
}
