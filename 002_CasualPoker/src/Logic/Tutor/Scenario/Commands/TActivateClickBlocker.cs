namespace CasualPoker.Logic.Tutor.Scenario.Commands
{
	using TinyJSON;
	using CasualPoker.Logic.Tutor.Scenario;

	/// <summary>
	/// Stops any click handlers that can change scene state until blocker is deactivated or battle advanced
	/// </summary>
	public class TActivateClickBlocker : TCommand
	{
		public TActivateClickBlocker(TutorContext context, ProxyObject data) : base(context, data)
		{
		}

		/// <summary>
		/// Finishes at once; the blocker stays on after this step.
		/// </summary>
		protected override void StartInternal()
		{
			_context.view.ActivateClickBlocker();
			Finish();
		}

		protected override void ClearAll()
		{
		}
	}
}
