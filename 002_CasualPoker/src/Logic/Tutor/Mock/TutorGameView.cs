/*
 * Wraps the real game view and passes every member through to it except the PvP start-battle view.
 * While the state is WaitForRealBattle, that member returns a tutorial view that only records the
 * last battle request. RequestBattle later replays the recorded request on the real view.
 */
namespace CasualPoker.Logic.Tutor.Mock
{
	using CasualPoker.Logic.Controllers;
	using CasualPoker.Logic.Controllers.Errors;
	using CasualPoker.Logic.Controllers.Localization;
	using CasualPoker.Logic.Controllers.Money;
	using CasualPoker.Logic.Controllers.News;
	using CasualPoker.Logic.Controllers.OldUser;

	public class TutorGameView : IGameView
	{
		public enum EState
		{
			Inactive,
			WaitForRealBattle
		}

		private readonly IGameView _gameView;

		private readonly TutorPvpStartBattleView _battleView;
		/// <summary>
		/// Starts as Inactive; any other state sends pvpStartBattleView to the tutorial view.
		/// </summary>
		private EState _state;

		public TutorGameView(IGameView realGameView)
		{
			_gameView = realGameView;
			_battleView = new TutorPvpStartBattleView();
			_state = EState.Inactive;
		}

		public IGameView realGameView
		{
			get { return _gameView; }
		}

		public void SetState(EState state)
		{
			_state = state;
		}

		public void RequestBattle()
		{
			// Reads whatever the tutorial view last recorded; before any request, these are struct
			// defaults, so arenaId is 0 and the references are null.
			TutorPvpStartBattleView.LastRequestData requestData = _battleView.lastRequestData;
			_gameView.pvpStartBattleView.RequestPvpBattle(requestData.mode, requestData.gameData,
				requestData.user, requestData.arenaId);
		}

#region IGameView
		public INameProvider nameProvider
		{
			get { return _gameView.nameProvider; }
		}

		public IFirstBattleLogic firstBattleLogic
		{
			get { return _gameView.firstBattleLogic; }
		}

		public ITokenSaver tokenSaver
		{
			get { return _gameView.tokenSaver; }
		}

		public IDirectStartBattleView directStartBattleView
		{
			get { return _gameView.directStartBattleView; }
		}

		public IPvpStartBattleView pvpStartBattleView
		{
			// With only two states, this returns the real view when Inactive and the tutorial view
			// when waiting.
			get { return _state == EState.Inactive ? _gameView.pvpStartBattleView : _battleView; }
		}

		public IMainLoader mainLoader
		{
			get { return _gameView.mainLoader; }
		}

		public IErrorView errorView
		{
			get { return _gameView.errorView; }
		}

		public IMoneyView moneyView
		{
			get { return _gameView.moneyView; }
		}

		public INewsView newsView
		{
			get { return _gameView.newsView; }
		}

		public ILocalizationController localizationController
		{
			get { return _gameView.localizationController; }
		}

		public IOldUserView oldUserView
		{
			get { return _gameView.oldUserView; }
		}

		public string defaultLang
		{
			get { return _gameView.defaultLang; }
		}
#endregion
	}
}
