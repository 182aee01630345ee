/*
 * Marks whose turn it is in one instant step. Highlights appear only when showing is allowed. On
 * the user's turn the action buttons are refreshed, and otherwise a waiting hint is shown.
 */
using CasualPoker.View.SceneViews.Battle;
using CasualPoker.View.SceneViews.Battle.Buttons;

namespace CasualPoker.View.Command.UiCommands {
	public class UpdatePlayersTurnCommand : InstantBattleCommand {
		readonly bool _isUserTurn;
		readonly bool _canBeShown;
		readonly ActionsViewData _actionsViewData;

		public UpdatePlayersTurnCommand(BattleSceneLogic battleSceneLogic, bool canBeShown, bool isUserTurn, ActionsViewData actionsViewData)
			: base(battleSceneLogic) {
			_isUserTurn = isUserTurn;
			_canBeShown = canBeShown;
			_actionsViewData = actionsViewData;
		}

		protected override void InstantExecute() {
			// When _canBeShown is false, both highlights are switched off, whoever's turn it is.
			_battleSceneLogic.usersTurnHighllight.SetActive(_canBeShown && _isUserTurn);
			_battleSceneLogic.rivalsTurnHighllight.SetActive(_canBeShown && !_isUserTurn);

			if(_isUserTurn) {
				_battleSceneLogic.userActionsView.UpdateButtons(_actionsViewData);
			} else {
				// The hint text comes from a localization key, and the false argument is passed to
				// ShowBasicHint.
				_battleSceneLogic.userActionButtons.ShowBasicHint(Locale.GetText("ET_WAITING_FOR_THE_OTHER_PLAYER"), false);
			}
		}
	}
}
