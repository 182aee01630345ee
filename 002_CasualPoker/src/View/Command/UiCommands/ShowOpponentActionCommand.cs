/*
 * Passes the opponent's action to the opponent action view, along with the player id and whether
 * bets exist. Finishes immediately.
 */
using CasualPoker.Model.Battle.Actions;
using CasualPoker.View.SceneViews.Battle;

namespace CasualPoker.View.Command.UiCommands {
	public class ShowOpponentActionCommand : BaseUiCommand{
		readonly int                    _playerId;
		readonly bool                   _hasBets;
		readonly OpponentActionView 	_view;
		readonly PlayerAction.EActionType _action;

		public ShowOpponentActionCommand(OpponentActionView view, int playerId, bool hasBets, PlayerAction.EActionType action) {
			_playerId  = playerId;
			_hasBets   = hasBets;
			_action    = action;
			_view = view;
		}

		protected override void InternalExecute() {
			_view.ShowAction(_playerId, _hasBets, _action);
			OnFinish();
		}

	}
}
