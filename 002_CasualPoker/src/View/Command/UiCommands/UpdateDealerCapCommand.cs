/*
 * Moves the dealer cap to the user or the rival, as chosen at construction, and finishes
 * immediately.
 */
using CasualPoker.View.SceneViews.Battle;

namespace CasualPoker.View.Command.UiCommands {
	public class UpdateDealerCapCommand : BaseUiCommand {
		readonly bool _isUser;
		readonly DealerCapView _dealerCapView;

		public UpdateDealerCapCommand(DealerCapView dealerCapView, bool isUser) {
			_isUser = isUser;
			_dealerCapView = dealerCapView;
		}

		protected override void InternalExecute() {
			_dealerCapView.SetDealer(_isUser);
			OnFinish();
		}
	}
}
