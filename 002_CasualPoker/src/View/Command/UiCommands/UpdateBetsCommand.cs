/*
 * Updates both players' bet displays to the given values, or hides all bets. Finishes at once when
 * nothing changes or when bets are hidden, and otherwise when the bets controller reports that the
 * update is complete.
 */
using CasualPoker.View.SceneViews.Battle;
using CasualPoker.View.SceneViews.Battle.Money;

namespace CasualPoker.View.Command.UiCommands {
	public class UpdateBetsCommand : BattleUiCommand {
		readonly bool _showBets;
		readonly int  _usersBet;
		readonly int  _opponentsBet;
		readonly BetsController _betsController;

		public UpdateBetsCommand(BattleSceneLogic battleSceneLogic, int usersBet, int opponentsBet, bool showBets) : base(battleSceneLogic) {
			_showBets = showBets;
			_usersBet = usersBet;
			_opponentsBet = opponentsBet;
			_betsController = battleSceneLogic.betsController;
		}

		protected override void InternalExecute() {
			// Both bets already match, so no animation is needed.
			if (_usersBet == _betsController.usersBetValue && _opponentsBet == _betsController.opponentsBetValue) {
				OnFinish();
				return;
			}

			// With showBets false, the values are not applied and every bet is hidden instead.
			if (_showBets) {
				_betsController.OnBetsUpdateComplete += OnFinish;
				_betsController.SetBothBets(_usersBet, _opponentsBet);
			} else {
				_betsController.HideAll();
				OnFinish();
			}
		}

		protected override void Clear() {
			_betsController.OnBetsUpdateComplete -= OnFinish;
		}
	}
}
