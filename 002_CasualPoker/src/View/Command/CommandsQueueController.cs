/*
 * Runs BaseCommand objects one at a time in FIFO order. Each finish callback starts the next
 * command unless pause mode is on. In pause mode, ExecuteInPauseMode terminates the running
 * command and starts the next one. onStateChangedEvent fires on the change from empty to busy and
 * again on the change from busy to empty.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using JetBrains.Annotations;

namespace CasualPoker.View.Command
{
	public class CommandsQueueController
	{
		private bool _pauseMode;
		private BaseCommand _activeCommand;

		private readonly Queue<BaseCommand> _commands;
		
		public event Action onStateChangedEvent;
		
		public bool isQueueEmpty { get { return _commands.Count == 0 && _activeCommand == null; } }
		
		public CommandsQueueController()
		{
			_commands = new Queue<BaseCommand>();
		}
		
		public void SetPausedMode()
		{
			_pauseMode = true;
		}
		
		public void ResetPauseMode()
		{
			_pauseMode = false;
			ExecuteQueue();
		}
		
		public void ExecuteInPauseMode()
		{
			if (_pauseMode)
			{
				if (_activeCommand != null)
				{
					_activeCommand.Terminate();
					_activeCommand = null;
				}
				
				ExecuteQueue();
			}
		}
		
		[Conditional("ENABLE_LOG")]
		private static void Log(string message)
		{
			DebugUtils.LogWithTimer(string.Format("[CommandsQueueController] m: {0}", message));
		}

		public void AddCommand(BaseCommand command)
		{
			bool wasEmpty = isQueueEmpty;
			
			_commands.Enqueue(command);
			
			if (!_pauseMode)
			{
				ExecuteQueue();
			}

			// If the added command finishes synchronously, the empty event has already fired
			// inside ExecuteQueue. Listeners then get a second event here and see isQueueEmpty
			// true.
			if (wasEmpty)
			{
				onStateChangedEvent.Fire();
			}
		}
		
		/// <summary>
		/// Terminated commands never call back, so Reset fires no state event; it also leaves pause
		/// mode.
		/// </summary>
		public void Reset()
		{
			//clear commands
			//цикл по очереди и отмена
			foreach (var command in _commands)
			{
				command.Terminate();
			}
			
			_commands.Clear();
			
			//отмена активной комманды
			if(_activeCommand != null)
			{
				_activeCommand.Terminate();
				_activeCommand = null;
			}
			
			ResetPauseMode();
		}
		
		private void ExecuteQueue()
		{
			if (_activeCommand != null || _commands.Count == 0)
			{
				return;
			}
			
			_activeCommand = _commands.Dequeue();
			if (_activeCommand != null)
			{
				_activeCommand.Execute(OnCommandComplete);
			}
		}
		
		private void OnCommandComplete(BaseCommand command)
		{
			_activeCommand = null;
			
			if (isQueueEmpty)
			{
				onStateChangedEvent.Fire();
			}
			
			if (!_pauseMode)
			{
				ExecuteQueue();
			}
		}
	}
}
