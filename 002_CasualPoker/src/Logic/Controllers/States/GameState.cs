/*
 * Base for the top-level game states, each of which reports its EGameState.
 */
using System;

namespace CasualPoker.Logic.Controllers.States
{
	public abstract class GameState : BaseState
	{
		public abstract EGameState state { get; }

		public GameState(Action<bool> onComplete)
			: base(onComplete) { }
	}
}
