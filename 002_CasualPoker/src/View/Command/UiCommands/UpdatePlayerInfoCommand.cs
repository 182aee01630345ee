/*
 * Refreshes a player info view with battle data and the bet visibility flag, then finishes
 * immediately.
 */
using CasualPoker.Model.Battle;
using CasualPoker.View.SceneViews.Battle;

namespace CasualPoker.View.Command.UiCommands {
	public class UpdatePlayerInfoCommand : BaseUiCommand {

		readonly PlayerInfoView _infoView;
		readonly PlayerBattleData _battleData;
		readonly bool _showBets;

		public UpdatePlayerInfoCommand(PlayerInfoView infoView, PlayerBattleData battleData, bool showBets) {
			_infoView = infoView;
			// The data goes through Clone when the command is built, so the view gets the values
			// from construction time.
			_battleData = battleData.Clone();
			_showBets = showBets;
		}

		protected override void InternalExecute() {
			_infoView.UpdateData(_battleData, _showBets);
			OnFinish();
		}
	}
}
