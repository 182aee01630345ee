using CasualPoker.View.SceneViews.Battle.Abilities;

namespace CasualPoker.Logic.Tutor.Scenario.Commands
{
	/// <summary>
	/// Finishes first; the apply runs in ClearAll, after the scenario has moved on.
	/// </summary>
	public class TRivalAbilityManualModeApply : TCommand
	{
		public TRivalAbilityManualModeApply(TutorContext c, TinyJSON.ProxyObject data) : base(c, data) {}

		protected override void StartInternal()
		{
			Finish(); // we need to teleport to new step even before applying abilities
		}

		protected override void ClearAll()
		{
			// actual applied abilities occurs here
			RivalAbilitiesViewController.curInstance.ManualModeApply();
		}
	}
}
