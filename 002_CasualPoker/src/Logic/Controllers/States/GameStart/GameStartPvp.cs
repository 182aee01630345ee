/*
 * Drives the PvP start. Run shows the waiting state and sends a start request for the view's
 * battle mode and arena. A cancel from the view sends CancelPvpBattle and finishes with false.
 * When the battle starts, the view shows the found rival, and the state finishes with true only
 * after the view reports it is ready. Clear moves the view to clean-up and removes all handlers,
 * including the ready handler added later.
 */
using System;
using CasualPoker.Dto.Request;
using CasualPoker.Dto.Request.Lobby;
using CasualPoker.Model;

namespace CasualPoker.Logic.Controllers.States.GameStart
{
	public class GameStartPvp : BaseState
	{
		private readonly ICommandDispatcher _dispatcher;
		private readonly IPvpStartBattleView _pvpStartBattleView;
		private readonly IBattleController _battleController;

		public GameStartPvp(Action<bool> onComplete, IPvpStartBattleView pvpStartBattleView, ICommandDispatcher dispatcher, IBattleController bc)
			: base(onComplete)
		{
			_dispatcher = dispatcher;
			_pvpStartBattleView = pvpStartBattleView;
			_battleController = bc;
		}

		public override void Run()
		{
			_battleController.OnBattleStarted += GameStartSuccessfulHandler;
			_pvpStartBattleView.OnSendCancel += SendCancelHandler;
			_pvpStartBattleView.UpdateState(EPvpGameStartState.Wait);
			var dto = new StartPvpBattleRequestDto(_pvpStartBattleView.battleMode.GetDescription(), _pvpStartBattleView.arenaId);
			_dispatcher.SendCommand(dto);
		}

		protected override void Clear()
		{
			_pvpStartBattleView.UpdateState(EPvpGameStartState.CleanUp);
			_battleController.OnBattleStarted -= GameStartSuccessfulHandler;
			_pvpStartBattleView.OnSendCancel -= SendCancelHandler;
			_pvpStartBattleView.OnReadyToStartBattle -= OnReadyToStartBattle;
		}

		private void SendCancelHandler()
		{
			_dispatcher.SendCommand(new BaseRequestDto(CommandType.EServerCommand.CancelPvpBattle));
			Finish(false);
		}

		private void GameStartSuccessfulHandler()
		{
			// From this point a cancel from the view no longer sends CancelPvpBattle or ends the
			// state.
			_pvpStartBattleView.OnSendCancel -= SendCancelHandler;
			_pvpStartBattleView.OnReadyToStartBattle += OnReadyToStartBattle;
			_pvpStartBattleView.OpponentFound(_battleController.foundRivalData);
		}

		private void OnReadyToStartBattle()
		{
			Finish(true);
		}
	}
}
