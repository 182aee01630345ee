/*
 * Tutor step that turns off the view's click blocker and finishes at once.
 */
namespace CasualPoker.Logic.Tutor.Scenario.Commands
{
	public class TDeactivateClickBlocker : TCommand
	{
		public TDeactivateClickBlocker(TutorContext context, TinyJSON.ProxyObject data) : base(context, data) {}
		protected override void StartInternal()
		{
			_context.view.DeactivateClickBlocker();
			Finish();
		}

		protected override void ClearAll() {}
	}
}
