/*
 * Tutor step that marks the tutor as finished, then finishes at once.
 */
namespace CasualPoker.Logic.Tutor.Scenario.Commands
{
	public class TMarkTutor : TCommand
	{
		public TMarkTutor(TutorContext context, TinyJSON.ProxyObject data) : base(context, data) {}

		protected override void StartInternal()
		{
			TActiveScenario.MarkTutorAsFinished();
			Finish();
		}

		protected override void ClearAll() {}
	}
}
