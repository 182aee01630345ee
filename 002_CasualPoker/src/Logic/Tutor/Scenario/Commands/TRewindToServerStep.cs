/*
 * Tutor step that rewinds the active scenario to the server step and finishes at once.
 */
namespace CasualPoker.Logic.Tutor.Scenario.Commands
{
	public class TRewindToServerStep : TCommand
	{
		public TRewindToServerStep(TutorContext context, TinyJSON.ProxyObject data) : base(context, data) {}

		protected override void StartInternal()
		{
			TActiveScenario.RewindToServerStep();
			Finish();
		}

		protected override void ClearAll() {}
	}
}
