/*
 * Turns the abilities drag controller's tutor mode on or off from "enabled", then finishes at
 * once. The change is static and is not undone in ClearAll.
 */
using CasualPoker.View.SceneViews.Heroes.Abilities;

namespace CasualPoker.Logic.Tutor.Scenario.Commands
{
	public class TSetDragControllerTutorMode : TCommand
	{
		private bool _enabled;

		public TSetDragControllerTutorMode(TutorContext context, TinyJSON.ProxyObject data) : base(context, data) {}

		protected override void Parse(TinyJSON.ProxyObject data)
		{
			base.Parse(data);
			_enabled = (bool) data["enabled"];
		}

		protected override void StartInternal()
		{
			if (_enabled)
			{
				AbilitiesViewDragController.ActivateTutorMode();
			}
			else
			{
				AbilitiesViewDragController.DeactivateTutorMode();
			}

			Finish();
		}

		protected override void ClearAll() {}
	}
}
