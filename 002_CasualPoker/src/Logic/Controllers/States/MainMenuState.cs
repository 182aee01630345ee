/*
 * Main menu state. It runs a GameStartController for direct and PvP starts and ends when a battle
 * starts or when game events ask to clear data. executeResult tells the caller which of these
 * ended it, and it stays Undefined until then.
 */
using System;
using CasualPoker.Logic.Controllers.States.GameStart;

namespace CasualPoker.Logic.Controllers.States
{
	public class MainMenuState : GameState
	{
		public enum EResult
		{
			Undefined,
			ClearAllData,
			StartBattle
		}

		private readonly IGameEvents _gameEvents;
		private readonly IGameView _gameView;
		private readonly ICommandDispatcher _dispatcher;
		private readonly IBattleController _battleController;
		private readonly int _userId;

		private GameStartController _gameStartController;

		public EResult executeResult { get; private set; }

		public MainMenuState(Action<bool> onComplete, IGameView gameView, IGameEvents gameEvents, ICommandDispatcher dispatcher, IBattleController bc, int userId) :
			base(onComplete)
		{
			_gameView = gameView;
			_gameEvents = gameEvents;
			_dispatcher = dispatcher;
			_battleController = bc;
			_userId = userId;
		}

		public override EGameState state
		{
			get { return EGameState.MainMenu; }
		}

		public override void Run()
		{
			_gameEvents.OnClearData += ClearDataHandler;
			_gameStartController = new GameStartController(GameStartCompleteHandler, _gameView.directStartBattleView, _gameView.pvpStartBattleView, _dispatcher, _battleController, _userId);
			_gameStartController.Run();
			_battleController.OnBattleStarted += UnexpectedBattleStartHandler;
		}

		/// <summary>
		/// After completion the handlers set the child field to null, so only a child that is still
		/// running is terminated here.
		/// </summary>
		protected override void Clear()
		{
			if(_gameStartController != null)
			{
				_gameStartController.Terminate();
				_gameStartController = null;
			}
			_gameEvents.OnClearData -= ClearDataHandler;
			_battleController.OnBattleStarted -= UnexpectedBattleStartHandler;
		}

		/// <summary>
		/// The child's success flag is ignored, and reaching here always means StartBattle. The
		/// child has already completed, so its reference is dropped rather than terminated.
		/// </summary>
		private void GameStartCompleteHandler(bool success)
		{
			executeResult = EResult.StartBattle;
			_gameStartController = null;
			Finish(true);
		}

		/// <summary>
		/// A battle start while the child has no request pending still ends the menu as
		/// StartBattle. While a request is pending, the child handles the start itself.
		/// </summary>
		private void UnexpectedBattleStartHandler()
		{
			if(_gameStartController.requestInProgress == false)
			{
				if(_gameStartController != null)
				{
					_gameStartController.Terminate();
				}
				GameStartCompleteHandler(true);
			}
		}

		/// <summary>
		/// A data-clear request ends the menu with ClearAllData; Clear then terminates any running
		/// child.
		/// </summary>
		private void ClearDataHandler()
		{
			executeResult = EResult.ClearAllData;
			Finish(true);
		}
	}
}
