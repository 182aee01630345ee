/*
 * Passes both players' ready flags to the before-deal view in one instant step.
 */
using CasualPoker.View.SceneViews.Battle;

namespace CasualPoker.View.Command.UiCommands {
	public class UpdateReadyPlayersCommand : InstantBattleCommand {

		bool isUserReady;
		bool isRivalReady;

		public UpdateReadyPlayersCommand(BattleSceneLogic battleSceneLogic, bool isUserReady, bool isRivalReady) : base(battleSceneLogic) {
			this.isUserReady = isUserReady;
			this.isRivalReady = isRivalReady;
		}

		protected override void InstantExecute() {
			_battleSceneLogic.beforeDealView.UpdateReadyPlayer(isUserReady, isRivalReady);
		}
	}
}
