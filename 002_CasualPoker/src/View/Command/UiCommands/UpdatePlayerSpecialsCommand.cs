/*
 * Passes the given specials array to the player specials view and finishes immediately, without
 * waiting for the view to update.
 */
using CasualPoker.Model.Battle.Specials;
using CasualPoker.View.SceneViews.Battle;
using CasualPoker.View.SceneViews.Battle.Specials;

namespace CasualPoker.View.Command.UiCommands {
	public class UpdatePlayerSpecialsCommand : BaseUiCommand {
		readonly PlayerSpecialsView _view;
		readonly PlayerSpecial[] _specials;

		public UpdatePlayerSpecialsCommand(PlayerSpecialsView view, PlayerSpecial[] specials) {
			_view = view;
			_specials = specials;
		}

		protected override void InternalExecute() {
			_view.UpdateSpecials(_specials);
			OnFinish();
		}
	}
}
