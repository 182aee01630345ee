/*
 * Rewinds the active scenario to the server step only in a Tutorial battle, and finishes in either
 * case.
 */
using CasualPoker.Model.Battle;

namespace CasualPoker.Logic.Tutor.Scenario.Commands
{
	public class TRewindToStepIfTutor : TCommand
	{
		public TRewindToStepIfTutor(TutorContext context, TinyJSON.ProxyObject data) : base(context, data) {}
		protected override void StartInternal()
		{
			if (_context.mainController.battleController.battleMode == EBattleMode.Tutorial)
			{
				TActiveScenario.RewindToServerStep();
			}

			Finish();
		}

		protected override void ClearAll() {}
	}
}
