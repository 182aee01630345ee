/*
 * Shows the victory window at the end of a battle and holds the command open until the player
 * confirms it. The constructor builds the window data, including the user's id, the battle count
 * and the confirm handler. Running the command resets timing to idle, raises the show callback and
 * opens the window. Confirming finishes the command and then raises the close callback.
 */
using System;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.Timing;
using CasualPoker.Model.Battle;
using CasualPoker.View.SceneViews.Battle.Victory;
using NorleTia.WinSystem;

namespace CasualPoker.View.Command.UiCommands {
	public class BattleFinishedCommand : BaseUiCommand {
		readonly VictoryInfo       _victoryInfo;
		readonly Action            _onClose;
		readonly Action            _onShow;
		readonly ITimingController _timingController;
		public BattleFinishedCommand(FinishBattleData finishBattleData, IBattleController battleController,
									 IGameDataController gameData, int battleCount, Action onClose, Action onShow) {
			_timingController   = battleController.timingController;
			// OkHandler is bound here, so the window's confirm action is what ends this command.
			_victoryInfo        = new VictoryInfo(finishBattleData, battleController.user.id, battleCount, gameData, OkHandler);
			_onClose            = onClose;
			_onShow             = onShow;
		}

		protected override void InternalExecute() {
			_timingController.ResetToIdleState();
			_onShow.Fire();
			WinManager.instance.ShowWindow(_victoryInfo);
		}

		/// <summary>
		/// OnFinish runs before _onClose, so the command is already complete when the close
		/// callback reacts.
		/// </summary>
		void OkHandler() {
			OnFinish();
			_onClose.Invoke();
		}
	}
}
