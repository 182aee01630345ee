/*
 * Adds a finished round, together with the battle controller's user and rival data, to the battle
 * history, and finishes inside Execute.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.Model.Battle;
using CasualPoker.View.SceneViews.Battle.History;
using CasualPoker.View.SceneViews.Battle.Showdown;

namespace CasualPoker.View.Command.UiCommands
{
	public class AddHistoryRoundCommand : BaseUiCommand
	{
		private readonly HistoryController _controller;
		private readonly RoundWinnerData _roundData;

		public AddHistoryRoundCommand(IBattleController battleController, HistoryController controller, FinishRoundData data) : base()
		{
			// Round data is put together at construction, so user and rival are read when the
			// command is built, not when it runs.
			_roundData = new RoundWinnerData();
			_roundData.data = data;
			_roundData.userData = battleController.user;
			_roundData.rivalData = battleController.rival;
			
			_controller = controller;
		}
		
		protected override void InternalExecute()
		{
			_controller.AddRound(_roundData);
			OnFinish();
		}
	}
}
