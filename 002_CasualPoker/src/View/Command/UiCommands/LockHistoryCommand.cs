/*
 * Sets the history controller's locked flag to a value fixed at construction, then finishes. It
 * derives from BaseCommand, not from the UI command base the other commands use.
 */
using CasualPoker.View.SceneViews.Battle;
using CasualPoker.View.SceneViews.Battle.History;

namespace CasualPoker.View.Command.UiCommands {
	public class LockHistoryCommand : BaseCommand {
		readonly HistoryController _history;
		readonly bool              _locked;

		public LockHistoryCommand(HistoryController history, bool locked) {
			_history = history;
			_locked = locked;
		}

		protected override void InternalExecute() {
			_history.locked = _locked;
			OnFinish();
		}
	}
}
