/*
 * Completes only after the battle controller reports a new response, whichever comes first, the
 * response or the start of execution; each flag records one side, and the later of the two calls
 * OnFinish.
 */
using CasualPoker.Logic.Controllers;

namespace CasualPoker.View.Command.UiCommands {
	public class WaitForNewResponsesCommand : BaseUiCommand {
		private readonly IBattleController _bc;

		private bool _isExecutionStarted;
		private bool _hasNewResponses;

		public WaitForNewResponsesCommand(IBattleController bc) {
			_bc = bc;
			// Subscribing in the constructor, not at execution, lets a response that arrives while
			// the command is still queued be recorded in _hasNewResponses.
			_bc.OnNewResponse += OnNewResponse;
		}

		protected override void InternalExecute() {
			_isExecutionStarted = true;

			if (_hasNewResponses) {
				OnFinish();
			}
		}

		protected override void Clear() {
			base.Clear();

			_bc.OnNewResponse -= OnNewResponse;
		}

		private void OnNewResponse() {
			_hasNewResponses = true;

			if (_isExecutionStarted) {
				OnFinish();
			}
		}
	}
}
