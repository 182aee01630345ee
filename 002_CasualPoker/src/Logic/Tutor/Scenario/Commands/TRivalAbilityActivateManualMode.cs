/*
 * Switches the current rival-abilities view controller to manual mode, then finishes at once.
 */
using CasualPoker.View.SceneViews.Battle.Abilities;

namespace Logic.Tutor.Scenario.Commands
{
	public class TRivalAbilityActivateManualMode : CasualPoker.Logic.Tutor.Scenario.TCommand
	{
		public TRivalAbilityActivateManualMode(CasualPoker.Logic.Tutor.TutorContext c,
			TinyJSON.ProxyObject data) : base(c, data) {}

		protected override void StartInternal()
		{
			RivalAbilitiesViewController.curInstance.ActivateManualMode();
			Finish();
		}

		protected override void ClearAll() {}
	}
}
