/*
 * Switches the table between its deal phases. The before-deal branch uses the battle state read
 * when the command was constructed. In that branch the board and both hands are hidden, the
 * before-deal view is shown with both names, and the table and ability animations enter
 * before-deal mode. Otherwise the current state decides between the confirm stage and the
 * after-deal stage.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.View.SceneViews.Battle;

namespace CasualPoker.View.Command.UiCommands {
	public class SwitchDealStateCommand : BaseUiCommand {

		readonly BattleSceneLogic _battleScene;
		readonly IBattleController _bc;
		readonly bool _isBeforeDeal;

		public SwitchDealStateCommand(BattleSceneLogic bsl, IBattleController bc) {
			_battleScene = bsl;
			_bc = bc;

			// Captured at construction, while the BeforeDealConfirm check below reads the state at
			// execution time.
			_isBeforeDeal = _bc.battleState == Model.Battle.EBattleState.BeforeDeal;
		}

		protected override void InternalExecute() {
			if(_isBeforeDeal) {
				_battleScene.board.Hide();
				_battleScene.usersHand.HideCards();
				_battleScene.rivalsHand.HideCards();
				_battleScene.beforeDealView.Show(_bc.user.name, _bc.rival.name);
				_battleScene.tableViewMediator.EnableBeforeDealState();
				_battleScene.abilitiesAnimationContext.animManager.EnableBeforeDeal();
			}
			else if(_bc.battleState == Model.Battle.EBattleState.BeforeDealConfirm) {
				_battleScene.tableViewMediator.EnableBeforeDealConfirm();
			}
			else {
				_battleScene.tableViewMediator.EnableAfterDealState();
			}

			OnFinish();
		}
	}
}
