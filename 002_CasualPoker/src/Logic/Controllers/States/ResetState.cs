/*
 * Resets the command dispatcher and finishes synchronously inside Run. No handler is attached, so
 * Clear has nothing to undo.
 */
using System;
using CasualPoker.Dispatcher;

namespace CasualPoker.Logic.Controllers.States
{
	public class ResetState : GameState
	{
		private readonly BaseCommandDispatcher _dispatcher;
		public ResetState(Action<bool> onComplete, BaseCommandDispatcher dispatcher) : base(onComplete)
		{
			_dispatcher = dispatcher;
		}

		public override EGameState state
		{
			get { return EGameState.Reset; }
		}

		public override void Run()
		{
			_dispatcher.Reset();
			Finish(true);
		}

		protected override void Clear()
		{
		}
	}
}
