/*
 * Scrolls the abilities storage to the first ability the user can buy, then finishes at once.
 */
namespace Logic.Tutor.Scenario.Commands
{
	public class TScrollToBuyingAbility : CasualPoker.Logic.Tutor.Scenario.TCommand
	{
		public TScrollToBuyingAbility(CasualPoker.Logic.Tutor.TutorContext c, TinyJSON.ProxyObject data) : base(c, data) {}

		protected override void StartInternal()
		{
			CasualPoker.Logic.Tutor.Scenario.Commands.TCommandsUtils.ScrollToBuyingAbility(_context.mainController);
			Finish();
		}

		protected override void ClearAll() {}
	}
}
