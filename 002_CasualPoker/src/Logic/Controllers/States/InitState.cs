/*
 * Initialises the command dispatcher with the parse context and the error handler, and finishes
 * with true when the dispatcher raises OnInitComplete.
 */
using System;
using CasualPoker.Dispatcher;
using CasualPoker.Dto;
using CasualPoker.Logic.Controllers.Errors;

namespace CasualPoker.Logic.Controllers.States
{
	public class InitState : GameState
	{
		private readonly BaseCommandDispatcher _dispatcher;
		private readonly IParseContext _parseContext;
		private readonly IErrorHandler _errorHandler;

		public InitState(Action<bool> onComplete, BaseCommandDispatcher dispatcher, IParseContext pc, IErrorHandler eh)
			: base(onComplete)
		{
			_dispatcher = dispatcher;
			_parseContext = pc;
			_errorHandler = eh;
		}

		public override EGameState state
		{
			get { return EGameState.Init; }
		}

		public override void Run()
		{
			// Attached before Init so that a completion raised during Init is not lost.
			_dispatcher.OnInitComplete += OnDispatcherInitComplete;
			_dispatcher.Init(_parseContext, _errorHandler);
		}

		protected override void Clear()
		{
			_dispatcher.OnInitComplete -= OnDispatcherInitComplete;
		}

		private void OnDispatcherInitComplete()
		{
			Finish(true);
		}
	}
}
