namespace CasualPoker.Logic.Tutor.Scenario.Commands
{
	using UnityEngine;
	using TinyJSON;
	using CasualPoker.Model.Battle.Ability;
	using CasualPoker.View.SceneViews.Battle;

	/// <summary>
	/// The step ends on ability selection, not on a click.
	/// </summary>
	public class TApplyAbility : TBaseClick
	{
		private BattleSceneLogic _sceneLogic;

		public TApplyAbility(TutorContext context, ProxyObject data) : base(context, data)
		{
		}

		protected override void StartInternal()
		{
			base.StartInternal();
			_sceneLogic = TCommandsUtils.GetBattleSceneLogic();
			_sceneLogic.abilitiesAnimationContext.playerAbilities.OnAbilitySelected += OnApplyAbility;
		}

		protected override void ClearAll()
		{
			base.ClearAll();
			// Removing the handler again is harmless if it was already removed on apply.
			_sceneLogic.abilitiesAnimationContext.playerAbilities.OnAbilitySelected -= OnApplyAbility;
		}

		protected override void HandleClick(GameObject go)
		{
			//do nothing, we are waiting for ability activation
		}

		private void OnApplyAbility(BattleAbility acd)
		{
			//unsubscribe early because finish of command can trigger another apply (e.g. negative) effect
			_sceneLogic.abilitiesAnimationContext.playerAbilities.OnAbilitySelected -= OnApplyAbility;
			FinishClickCommand();
		}
	}
}
