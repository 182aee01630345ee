/*
 * Shows a wait window for as long as the social network manager reports Authorizing. The
 * constructor subscribes and checks the current state at once. The close action returned by
 * WaitWindow.Show is kept, and it is called when the state changes or on Dispose.
 */
using System;
using CasualPoker.Social;
using CasualPoker.View.Windows;

namespace CasualPoker.View.Social
{
	public class AuthorizeWaiter : IDisposable
	{
		private Action _waiting;
		private ISNManager _manager;

		public AuthorizeWaiter(ISNManager manager)
		{
			_manager = manager;
			_manager.StateChanged += StateChanged;
			StateChanged();
		}

		public void Dispose()
		{
			_manager.StateChanged -= StateChanged;
			StopWaiting();
		}

		private void StateChanged()
		{
			if(_manager.state == SNManagerStates.Authorizing)
				StartWaiting();
			else
				StopWaiting();
		}

		private void StartWaiting()
		{
			_waiting = WaitWindow.Show();
		}

		private void StopWaiting()
		{
			// The null check makes repeated stops harmless, such as a state change followed by
			// Dispose.
			if(_waiting != null)
			{
				_waiting();
				_waiting = null;
			}
		}
	}
}
