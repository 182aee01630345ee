/*
 * Runs a set of child commands together. It finishes when all of them have completed or, with
 * waitForOnlyOneCommand, when the first one completes. Clear terminates every child still in the
 * active list.
 */
using System.Collections.Generic;

namespace CasualPoker.View.Command.UserActionCommands {
	public class CompositeCommand : BaseCommand {
		private readonly List<BaseCommand> _activeCommands;
		private readonly bool _waitForOnlyOneCommand;

		public CompositeCommand(IList<BaseCommand> allCommands, bool waitForOnlyOneCommand) {
			_waitForOnlyOneCommand = waitForOnlyOneCommand;
			_activeCommands = new List<BaseCommand>(allCommands);
		}

		protected override void InternalExecute() {
			// Loops over a copy so the active list can change while children run; a command no
			// longer in the list when its turn comes is not started.
			var commands = _activeCommands.ToArray();
			for (var i = 0; i < commands.Length; i++) {
				if (_activeCommands.Contains(commands[i])) {
					commands[i].Execute(OnCommandComplete);
				}
			}
		}

		protected override void Clear() {
			for (var i = 0; i < _activeCommands.Count; i++) {
				_activeCommands[i].Terminate();
			}

			_activeCommands.Clear();
		}

		protected virtual void OnCommandComplete(BaseCommand command) {
			var removed = _activeCommands.Remove(command);
			if (_activeCommands.Count == 0 || _waitForOnlyOneCommand) {
				OnFinish();
			}
		}
	}
}
