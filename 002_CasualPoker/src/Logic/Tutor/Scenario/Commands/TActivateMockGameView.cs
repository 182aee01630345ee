/*
 * A tutorial command that switches the context to its mock game view and finishes in the same
 * start call, with nothing to clean up.
 */
namespace CasualPoker.Logic.Tutor.Scenario.Commands
{
	using TinyJSON;
	using CasualPoker.Logic.Tutor.Scenario;

	public class TActivateMockGameView : TCommand
	{
		public TActivateMockGameView(TutorContext context, ProxyObject data) : base(context, data)
		{
		}

		protected override void StartInternal()
		{
			_context.ActivateMockGameView();
			Finish();
		}

		protected override void ClearAll()
		{
		}
	}
}
