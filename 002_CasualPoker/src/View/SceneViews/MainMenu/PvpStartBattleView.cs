/*
 * Drives the PvP matchmaking UI of the main menu. RequestPvpBattle stores the mode, game data,
 * user and arena, then either raises OnRequestPvpBattle at once or, for rating battles, lets the
 * tutor-battle controller decide first; both of its handlers end in the same request. The logic
 * side then pushes states through UpdateState, which opens the looking-for-opponent window, closes
 * it, or shows an OK message through one shared window helper. Opponent data goes to the open
 * search window, whose completion callback raises OnReadyToStartBattle. RequestPvpBattle must run
 * before UpdateState(Wait), because the window is built from the stored fields.
 */
using System;
using CasualPoker.Logic.Controllers;
using CasualPoker.Model;
using CasualPoker.Model.Battle;
using CasualPoker.View.Windows;
using CasualPoker.View.Windows.LookingForOpponent;
using CasualPoker.View.Windows.Modal;


namespace CasualPoker.View.SceneViews.MainMenu
{
	public class PvpStartBattleView : IPvpStartBattleView, IDisposable
	{
		#region constructor

		public PvpStartBattleView( TutorBattleStartController tbsc ) {
			_tutorBattleStartController = tbsc;
			_tutorBattleStartController.StartSimpleBattleEvent += OnStartSimpleBattleEvent;
			_tutorBattleStartController.StartTutorBattleEvent += OnStartTutorBattleEvent;
			_openWindowHelper = new OneOpenWindowHelper();
		}

		#endregion




		#region IPvpStartBattleView

		public event Action OnRequestPvpBattle;
		public event Action OnSendCancel;
		public event Action OnReadyToStartBattle;

		public EBattleMode battleMode {
			get {
				return _battleMode;
			}
		}

		public int arenaId {
			get {
				return _arenaId;
			}
		}

		/// <summary>
		/// States not listed in the switch are ignored. Error and Timeout show localized text
		/// through the same helper that holds the search window.
		/// </summary>
		public void UpdateState( EPvpGameStartState state ) {
			switch ( state ) {
				case EPvpGameStartState.Wait:
					ShowLookingForOpponentWindow();
					break;
				case EPvpGameStartState.CleanUp:
					_openWindowHelper.CloseOpenedWindow();
					break;
				case EPvpGameStartState.Error:
					ShowOkMessage( Locale.GetText( "ET_SERVER_ERROR" ) );
					break;
				case EPvpGameStartState.Timeout:
					ShowOkMessage( Locale.GetText( "ET_TIMEOUT" ) );
					break;
			}
		}

		/// <summary>
		/// Both failure branches still raise OnReadyToStartBattle, so the battle start goes on
		/// without the opponent display. The cast fails when the last window shown was not a search
		/// window, for example after an OK message.
		/// </summary>
		public void OpponentFound( FoundPlayerData opponentData ) {
			if( opponentData == null ) {
				UnityEngine.Debug.LogError( "[PvpStartBattleView] null opponentData" );
				OnReadyToStartBattle.Fire();
				return;
			}

			var info = _openWindowHelper.lastOpenWindowInfo as LookingForOpponentInfo;
			if( info == null ) {
				UnityEngine.Debug.LogError( "[PvpStartBattleView] no looking for opponent info!" );
				OnReadyToStartBattle.Fire();
			} else {
				info.SetOpponentData( opponentData );
			}
		}

		#endregion




		#region public

		public void RequestPvpBattle( EBattleMode mode, IGameDataController gameData, User user, int arId ) {
			_battleMode = mode;
			_gameData = gameData;
			_user = user;
			_arenaId = arId;

			// Rating requests go through the tutor controller, which answers through one of the
			// two handlers below. Other modes request the battle at once.
			if( mode == EBattleMode.Rating ) {
				_tutorBattleStartController.TryAskForTutorBattle( user.playerData.heroId );
			} else {
				OnRequestPvpBattle.Fire();
			}
		}

		/// <summary>
		/// Disposes the tutor controller passed to the constructor, so this view owns it.
		/// </summary>
		public void Dispose() {
			_tutorBattleStartController.Dispose();
		}

		#endregion




		#region event handlers

		/// <summary>
		/// A tutor battle replaces the stored mode with Start, so battleMode read afterwards
		/// differs from the requested mode.
		/// </summary>
		void OnStartTutorBattleEvent() {
			_battleMode = EBattleMode.Start;
			OnRequestPvpBattle.Fire();
		}

		void OnStartSimpleBattleEvent() {
			OnRequestPvpBattle.Fire();
		}

		#endregion




		#region private

		void ShowLookingForOpponentWindow() {
			var info = new LookingForOpponentInfo( _gameData, _user, _arenaId );
			info.CancelClick += OnClickCancel;
			info.OpponentShowComplete += OnOpponentShowComplete;
			_openWindowHelper.ShowWindow( info );
		}

		void OnOpponentShowComplete() {
			OnReadyToStartBattle.Fire();
		}

		void ShowOkMessage( string text ) {
			ShowModalWindow( text, ModalData.CreateOkBut(), null );
		}

		void ShowModalWindow( string text, ModalData.ButtonData but1, ModalData.ButtonData but2 ) {
			var data = new ModalData( text );
			if( but1 != null )
				data.AddButton( but1 );
			if( but2 != null )
				data.AddButton( but2 );

			var info = ModalInfo.CreateInfo( data );
			_openWindowHelper.ShowWindow( info );
		}

		void OnClickCancel() {
			_openWindowHelper.CloseOpenedWindow();
			OnSendCancel.Fire();
		}

		#endregion




		readonly TutorBattleStartController _tutorBattleStartController;
		readonly OneOpenWindowHelper _openWindowHelper;
		EBattleMode _battleMode;
		IGameDataController _gameData;
		User _user;
		int _arenaId;
	}
}
