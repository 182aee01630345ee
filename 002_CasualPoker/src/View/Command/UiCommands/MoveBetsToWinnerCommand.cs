/*
 * Animates the chips to the round winner and turns all-in mode off. The command ends when the bets
 * controller reports that the winner animation is complete.
 */
using CasualPoker.View.SceneViews.Battle;

namespace CasualPoker.View.Command.UiCommands {
	public class MoveBetsToWinnerCommand : BattleUiCommand {
		readonly bool _isUserWinner;

		public MoveBetsToWinnerCommand(BattleSceneLogic battleSceneLogic, bool isUserWinner) : base(battleSceneLogic) {
			_isUserWinner = isUserWinner;
		}

		protected override void InternalExecute() {
			// The subscription comes before MoveChipsToWinner so a completion raised during the
			// call still ends the command.
			_battleSceneLogic.betsController.OnWinnerAnimationComplete += OnFinish;
			_battleSceneLogic.betsController.MoveChipsToWinner(_isUserWinner);
			_battleSceneLogic.betsController.SetAllInMode(false);
		}

		protected override void Clear() {
			_battleSceneLogic.betsController.OnWinnerAnimationComplete -= OnFinish;
		}
	}
}
