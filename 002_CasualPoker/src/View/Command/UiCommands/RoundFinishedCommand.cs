/*
 * Shows the round-finished popup with the round data gathered when the command was built. When the
 * round was won by cards, it also reveals the board cards. Before the popup appears, timing is
 * reset to idle and the menu button is hidden. The turn highlights are cleared after the popup is
 * shown.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.Timing;
using CasualPoker.Model.Battle;
using CasualPoker.View.SceneViews.Battle;
using CasualPoker.View.SceneViews.Battle.Cards;
using CasualPoker.View.SceneViews.Battle.Showdown;

namespace CasualPoker.View.Command.UiCommands {
	public class RoundFinishedCommand : BaseRoundWinnerPopupCommand {

		readonly BoardView			_board;
		readonly RoundWinnerData	_roundData;
		readonly BattleSceneLogic	_sceneLogic;
		readonly ITimingController	_timingController;

		public RoundFinishedCommand(IBattleController battleController,
			BattleSceneLogic sceneLogic, FinishRoundData data) : base(sceneLogic) {

			_timingController = battleController.timingController;

			// The last-round flag, user and rival are read from the controller now, at
			// construction. Changes made later in the controller are not reflected.
			_roundData            = new RoundWinnerData();
			_roundData.isLastRound = battleController.isCurrentBattleFinished;
			_roundData.data        = data;
			_roundData.userData    = battleController.user;
			_roundData.rivalData   = battleController.rival;
			_sceneLogic            = sceneLogic;
			_board                 = sceneLogic.board;
		}

		protected override void ShowAnimation() {
			_timingController.ResetToIdleState();
			_sceneLogic.userActionButtons.HideMenuButton();

			// The board is revealed only for a card win. Other win types leave the board as it is.
			if(_roundData.data.winType == EWinType.Cards)
				ShowBoardCards();

			_popup.ShowRoundFinish(_roundData);

			_sceneLogic.usersTurnHighllight.SetActive(false);
			_sceneLogic.rivalsTurnHighllight.SetActive(false);
		}

		void ShowBoardCards() {
			// An empty board card array skips ShowCards, so no board update happens for zero
			// cards.
			if(_roundData.data.boardCards.Length > 0)
				_board.ShowCards(_roundData.data.boardCards);
		}
	}
}
