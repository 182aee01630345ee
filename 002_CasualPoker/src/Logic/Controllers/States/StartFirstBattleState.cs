/*
 * Starts the tutorial battle by sending a PvP start request in Tutorial mode with arena id 0. It
 * finishes with true when the battle controller reports a started battle. Unlike GameStartPvp, it
 * has no view and no cancel path.
 */
using System;
using CasualPoker.Dto.Request.Lobby;
using CasualPoker.Model;
using CasualPoker.Model.Battle;

namespace CasualPoker.Logic.Controllers.States
{
	public class StartFirstBattleState : GameState
	{
		private readonly ICommandDispatcher _dispatcher;
		private readonly IBattleController _battleController;

		public StartFirstBattleState(Action<bool> onComplete, ICommandDispatcher cd, IBattleController bc)
		: base(onComplete)
		{
			_dispatcher = cd;
			_battleController = bc;
		}

		public override EGameState state
		{
			get { return EGameState.StartFirstBattle; }
		}

		public override void Run()
		{
			_battleController.OnBattleStarted += GameStartSuccessfulHandler;
			_dispatcher.SendCommand(new StartPvpBattleRequestDto(EBattleMode.Tutorial.GetDescription(), 0));
		}

		protected override void Clear()
		{
			_battleController.OnBattleStarted -= GameStartSuccessfulHandler;
		}

		private void GameStartSuccessfulHandler()
		{
			Finish(true);
		}
	}
}
