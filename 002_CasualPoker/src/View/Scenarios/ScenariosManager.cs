/*
 * Runs one scenario at a time as a queue of commands. The command at the head is subscribed and
 * started, and when it completes it is dequeued and the next one starts. Starting a new scenario,
 * a fatal error from any command, or a game restart terminates and drops every queued command.
 * Each public scenario first scrolls the main menu to the bank, then scrolls within the bank.
 */
using System.Collections.Generic;
using CasualPoker.Logic.Base;
using CasualPoker.Model.Bank;

namespace CasualPoker.View.Scenarios
{
	public class ScenariosManager : IRestartListener
	{
		private Queue<ScenarioCommand> _activeScenario;


		public ScenariosManager()
		{
			_activeScenario = new Queue<ScenarioCommand>();
		}

		void IRestartListener.Restart()
		{
			ClearActiveScenario();
		}

		// Scenarios:
		public void ShowBankPromo()
		{
			var list = new List<ScenarioCommand>();
			list.Add(SCScrollToScreen.ScrollToBank());
			list.Add(new SCScrollToPromo());
			SetScenario(list);
		}

		public void ShowBankSoftCards()
		{
			var list = new List<ScenarioCommand>();
			list.Add(SCScrollToScreen.ScrollToBank());
			list.Add(new SCScrollToBankCategory(EBankCategory.moneySoft));
			SetScenario(list);
		}

		private void SetScenario(List<ScenarioCommand> commands)
		{
			ClearActiveScenario();
			foreach(var c in commands)
			{
				_activeScenario.Enqueue(c);
			}
			StartNextCommand();
		}

		private void ClearActiveScenario()
		{
			// Terminate runs on every queued command, including ones not yet started. Handlers are
			// removed first, so events raised during Terminate do not reach this manager.
			foreach(var c in _activeScenario)
			{
				// Unsubscribe active:
				c.OnComplete -= OnCommandComplete;
				c.OnFatalError -= OnFatalError;
				// Clear with "Terminate": It's better for current implementation.
				c.Terminate();
			}
			_activeScenario.Clear();
		}

		private void OnFatalError(ScenarioCommand sc)
		{
			ClearActiveScenario();
		}

		private void OnCommandComplete(ScenarioCommand sc)
		{
			// Assumes the completing command is the head of the queue, which holds because only
			// the head is ever started.
			_activeScenario.Dequeue(); // Removes completed command from queue
			StartNextCommand();
		}

		private void StartNextCommand()
		{
			if(_activeScenario.Count > 0)
			{
				var command = _activeScenario.Peek();
				command.OnComplete += OnCommandComplete;
				command.OnFatalError += OnFatalError;
				command.Start();
			}
		}
	}
}
