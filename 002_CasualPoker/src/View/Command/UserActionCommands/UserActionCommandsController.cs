/*
 * Holds at most one pending user action command and starts it only when the UI command queue is
 * empty and the battle controller has no responses waiting. It retries whenever the queue state
 * changes or a response is handled. A new command terminates the previous one. A timeout lets the
 * current command react through ITimeoutCommand and then terminates it, and Dispose unsubscribes
 * both events and terminates what is left.
 */
using System;
using CasualPoker.Logic.Controllers;
using CasualPoker.View.Command.UiCommands;

namespace CasualPoker.View.Command.UserActionCommands {
	public class UserActionCommandsController {
		private readonly CommandsQueueController _uiQueue;
		private readonly IBattleController _battleController;

		private BaseCommand _currentCommand;

		public UserActionCommandsController(CommandsQueueController uiQueue, IBattleController bc) {
			_uiQueue = uiQueue;
			_uiQueue.onStateChangedEvent += UiQueueStateChangedHandler;
			_battleController = bc;
			_battleController.OnResponseHandled += OnResponseHandled;
		}

		public event Action<BaseCommand> OnStartExecuting;

		public bool isExecuting {
			// Is false for a command that is still waiting for its start conditions, not only when
			// no command is stored.
			get { return _currentCommand != null && _currentCommand.isExecuting; }
		}

		public void Dispose() {
			_battleController.OnResponseHandled -= OnResponseHandled;
			_uiQueue.onStateChangedEvent -= UiQueueStateChangedHandler;
			TerminateCurrentCommand();
		}

		public void ExecuteCommand(BaseCommand command) {
			TerminateCurrentCommand();

			_currentCommand = command;
			TryToExecuteCommand();
		}

		public void HandleTimeout() {
			if (_currentCommand != null) {
				var timeoutCommand = _currentCommand as ITimeoutCommand;
				if (timeoutCommand != null) {
					timeoutCommand.HandleTimeout();
				}
			}

			TerminateCurrentCommand();
		}

		private void TerminateCurrentCommand() {
			if (_currentCommand != null) {
				_currentCommand.Terminate();
				_currentCommand = null;
			}
		}

		private void UiQueueStateChangedHandler() {
			TryToExecuteCommand();
		}

		private void OnResponseHandled() {
			TryToExecuteCommand();
		}

		private void TryToExecuteCommand() {
			// The isExecuting check keeps a running command from being started again when either
			// event fires while it runs.
			if (_currentCommand != null && !_currentCommand.isExecuting && _uiQueue.isQueueEmpty && !_battleController.hasResponses) {
				var command = _currentCommand;
				command.Execute(CommandCompleteHandler);
				OnStartExecuting.Fire(command);
			}
		}

		private void CommandCompleteHandler(BaseCommand command) {
			// Empties the slot once the command completes, so a later timeout or ExecuteCommand
			// finds nothing to terminate.
			_currentCommand = null;
		}
	}
}
