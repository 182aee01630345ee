/*
 * Asks the server to resume the battle with the given id. The state finishes with true only when
 * the battle controller raises OnBattleStarted, and it keeps waiting until that event or until it
 * is terminated.
 */
using System;
using CasualPoker.Dto.Request.Lobby;

namespace CasualPoker.Logic.Controllers.States
{
	public class ResumeBattleState : GameState
	{
		private readonly string _battleId;
		private readonly ICommandDispatcher _dispatcher;
		private readonly IBattleController _battleController;

		public ResumeBattleState(Action<bool> onComplete, string battleId, ICommandDispatcher cd, IBattleController bc)
		: base(onComplete)
		{
			_battleId = battleId;
			_dispatcher = cd;
			_battleController = bc;
		}

		public override EGameState state
		{
			get { return EGameState.ResumeBattle; }
		}

		public override void Run()
		{
			// Attached before the request so that an immediate start event is caught.
			_battleController.OnBattleStarted += BattleStartedHandler;
			_dispatcher.SendCommand(new ResumeBattleRequestDto(_battleId));
		}

		protected override void Clear()
		{
			_battleController.OnBattleStarted -= BattleStartedHandler;
		}

		private void BattleStartedHandler()
		{
			Finish(true);
		}
	}
}
