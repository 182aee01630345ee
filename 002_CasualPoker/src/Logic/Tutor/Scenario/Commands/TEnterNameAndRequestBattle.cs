/*
 * Runs the user-name update flow, then asks the mock game view to request a battle and finishes. A
 * failed name update raises FatalError instead. With checkBattleCountBefore set and the battle
 * count below the threshold, name entry is skipped but the battle is still requested.
 */
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Logic.Controllers.States;
using TinyJSON;

namespace CasualPoker.Logic.Tutor.Scenario.Commands
{
	public class TEnterNameAndRequestBattle : TCommand
	{
		private UpdateUserName _updateNameState;

		// if is true; doesn't enter name if battleCount is less than limit
		private bool _checkBattleCountBefore;

		public TEnterNameAndRequestBattle(TutorContext context, ProxyObject data) : base(context, data) {}

		protected override void Parse(ProxyObject data)
		{
			base.Parse(data);
			_checkBattleCountBefore = CommonParseUtils.GetValueSave<bool>(data, "checkBattleCountBefore");
		}

		protected override void StartInternal()
		{
			if (_checkBattleCountBefore && !TCommandsUtils.IsNeedToChangeName(_context.mainController))
			{
				OnUpdateNameFinished(true);
				return;
			}

			_updateNameState = new UpdateUserName(OnUpdateNameFinished, _context.mainController.gameView.nameProvider, _context.mainController.commandDispatcher, true);
			_updateNameState.Run();
		}

		/// <summary>
		/// Terminates a flow that is still running when the step is stopped early.
		/// </summary>
		protected override void ClearAll()
		{
			if (_updateNameState != null)
			{
				_updateNameState.Terminate();
				_updateNameState = null;
			}
		}

		private void OnUpdateNameFinished(bool success)
		{
			if (success)
			{
				// Cleared first so that ClearAll does not terminate a flow that has already
				// completed.
				_updateNameState = null;
				_context.mockGameView.RequestBattle();
				Finish();
			}
			else
			{
				FatalError();
			}
		}
	}
}
