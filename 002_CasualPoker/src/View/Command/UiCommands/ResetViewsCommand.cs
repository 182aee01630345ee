/*
 * Returns the battle scene's views to their starting state in one instant step. It resets the
 * bank, board, blinds, both players' info and hands, the action views, the confirmations, the turn
 * highlights and the rival abilities. The menu button is then locked or enabled depending on the
 * battle mode.
 */
using CasualPoker.View.SceneViews.Battle;
using CasualPoker.Model.Battle;

namespace CasualPoker.View.Command.UiCommands {
	public class ResetViewsCommand : InstantBattleCommand {
		readonly EBattleMode _battleMode;
		public ResetViewsCommand(BattleSceneLogic battleSceneLogic, EBattleMode bm) : base(battleSceneLogic) {
			_battleMode              = bm;
		}

		protected override void InstantExecute() {
			_battleSceneLogic.bank.Init();
			_battleSceneLogic.board.Hide();
			_battleSceneLogic.blinds.Reset();

			_battleSceneLogic.userInfo.ResetView();
			_battleSceneLogic.rivalInfo.ResetView();
			_battleSceneLogic.usersHand.HideCards();
			_battleSceneLogic.rivalsHand.HideCards();
			_battleSceneLogic.blindsChangeView.Reset();
			_battleSceneLogic.userActionsView.ResetView();

			_battleSceneLogic.abilitiesConfirmationView.Reset();

			// Both turn highlights are switched off, so neither player looks active after the
			// reset.
			_battleSceneLogic.usersTurnHighllight.SetActive(false);
			_battleSceneLogic.rivalsTurnHighllight.SetActive(false);
			_battleSceneLogic.abilitiesAnimationContext.rivalAbilities.ResetView();
			
			// Tutorial and Start count as not started yet, so the menu button is locked there.
			// Every other mode enables it.
			bool battleIsNotStartedYet = _battleMode == EBattleMode.Tutorial || _battleMode == EBattleMode.Start;
			if(battleIsNotStartedYet)
				_battleSceneLogic.userActionButtons.LockMenuButton();
			else
				_battleSceneLogic.userActionButtons.EnableMenuButton();
		}
	}
}
