/*
 * Starts the session through the session dispatcher and finishes with true on SessionStartedEvent.
 * The handler is attached before StartSession, so an event raised immediately is caught.
 */
using System;

namespace CasualPoker.Logic.Controllers.States
{
	public class SessionStartState : GameState
	{
		private readonly SessionCommandDispatcher _sessionController;

		public SessionStartState(Action<bool> onComplete, SessionCommandDispatcher sessionController) : base(onComplete)
		{
			_sessionController = sessionController;
		}

		public override EGameState state
		{
			get { return EGameState.SessionStart; }
		}

		public override void Run()
		{
			_sessionController.SessionStartedEvent += SessionStartedHandler;
			_sessionController.StartSession();
		}

		protected override void Clear()
		{
			_sessionController.SessionStartedEvent -= SessionStartedHandler;
		}

		private void SessionStartedHandler()
		{
			Finish(true);
		}
	}
}
