/*
 * One row of a ratings list, extending PlayerListSlot with a friend battle menu. League rows hide
 * the status, battle panel and menu button. Friend rows show the friend's status and battle
 * controls unless the row is the user's own. The start button is grayed while the friend is
 * playing. ShowBattlePanel plays the panel's show animation and listens to NGUI's global click. A
 * later click, while the owning window is the active one, plays the hide animation and stops
 * listening. SendBattleRequest saves the friend's name in PlayerPrefs and starts a direct battle,
 * and does nothing while the friend is in a game.
 */
using NorleTia;
using CasualPoker.Model.Ratings;
using CasualPoker.Storage;
using CasualPoker.View.Clans;
using CasualPoker.View.Common;
using JetBrains.Annotations;
using UnityEngine;
using PlayerStatus = CasualPoker.View.Clans.PlayerStatus;

namespace CasualPoker.View.Windows.Ratings
{
	public class RatingPlayerView : PlayerListSlot
	{
		[SerializeField]
		protected GameObject openBattleMenuButton;
		[SerializeField]
		protected PlayerStatus playerStatusPrefab;
		[SerializeField]
		protected Transform playerStatusParent;

		[SerializeField]
		protected GameObject battlePanel;
		[SerializeField]
		protected Animator battlePanelAnimator;
		
		[SerializeField]
		protected GameObject battleButtonStatus;
		[SerializeField]
		protected GameObject startBattleButton;
		[SerializeField]
		protected ExtShaderUISprite startBattleButtonSprite;
		[SerializeField]
		protected Color disabledBattleColor;

		const string SHOW_TRIGGER = "Show";
		const string HIDE_TRIGGER = "Hide";
		
		PlayerStatus _playerStatus;

		PlayerStatus playerStatus
		{
			get {
				if(_playerStatus == null) {
					// The status view is instantiated on first access, so league rows that only
					// hide it still create it once.
					var dis = playerStatusParent.gameObject.layer != playerStatusPrefab.gameObject.layer;
					_playerStatus = GameObjectUtils.AddChildSimple<PlayerStatus>( playerStatusParent, playerStatusPrefab, true, dis);
				}
				return _playerStatus;
			}
		}

		FriendPlayerData _friendData;
		EWindowType _ownerWindowType;

		//------------------------------------------------------------------------
		void OnDisable()
		{
			// A disabled row always comes back with its battle panel hidden.
			battlePanel.SetActive( false );
		}

		//------------------------------------------------------------------------
		void OnDestroy()
		{
			// UICamera.onClick is static, so the handler is removed here to keep the event from
			// calling a destroyed row.
			UICamera.onClick -= OnGlobalClickHandler;
		}

		//------------------------------------------------------------------------
		public void ShowBattlePanel()
		{
			battlePanelAnimator.SetTrigger(SHOW_TRIGGER);

			// Removing before adding keeps one subscription even if the panel is shown twice in a
			// row.
			UICamera.onClick -= OnGlobalClickHandler;
			UICamera.onClick += OnGlobalClickHandler;
		}
		
		//------------------------------------------------------------------------
		public void SendBattleRequest()
		{
			// _friendData is set only by SetFriendData, so this must be called on a friend row.
			if(_friendData.playerStatus.isPlaying) {
				return;
			}

			PlayerPrefs.SetString(CookieKeys.OUTGOING_FRIEND_NAME_KEY, _friendData.name );
			
			MainViewController.instance.StartDirectBattle(userId);
		}

		//------------------------------------------------------------------------
		public void SetOwnerWindowType(EWindowType wt)
		{
			_ownerWindowType = wt;
		}

		//------------------------------------------------------------------------
		public void SetData(LeaguePlayerData data, bool isUser)
		{
			SetData( data.place, data, isUser );
			
			battlePanel.SetActive( false );
			playerStatus.gameObject.SetActive( false );
			openBattleMenuButton.SetActive( false );
			
		}

		//------------------------------------------------------------------------
		public void SetFriendData(FriendPlayerData data, bool isUser)
		{
			_friendData = data;
			SetData( data, isUser );

			playerStatus.gameObject.SetActive( !isUser );
			battleButtonStatus.SetActive( !isUser );
			startBattleButton.SetActive( !isUser );
			openBattleMenuButton.SetActive( !isUser );

			if(!isUser) {
				// A playing friend gets a gray sprite, disabledBattleColor and the battle status
				// marker; otherwise the start button is normal and white.
				startBattleButtonSprite.shaderType = data.playerStatus.isPlaying
					? ExtShaderUISprite.EShaderType.Gray
					: ExtShaderUISprite.EShaderType.Normal;
				startBattleButtonSprite.color = data.playerStatus.isPlaying
					? disabledBattleColor
					: Color.white;
				battleButtonStatus.SetActive( data.playerStatus.isPlaying );
				
				playerStatus.SetState( data.playerStatus );
			}

			battlePanel.SetActive( false );
			
		}

		//------------------------------------------------------------------------
		void HideBattlePanel()
		{
			UICamera.onClick -= OnGlobalClickHandler;
			// The click listener is removed before the hide animation starts, so later clicks do
			// not re-trigger it.
			battlePanelAnimator.SetTrigger(HIDE_TRIGGER);
		}

		[UsedImplicitly]
		void ResetState()
		{
			// Only turns the menu button back on; the attribute marks the method as called without
			// a visible reference.
			openBattleMenuButton.SetActive( true );
		}
		
		void OnGlobalClickHandler(GameObject go)
		{
			// The panel is hidden only while the owning window is active, so clicks inside a
			// window opened on top leave it open.
			if(PokerWindowType.IsCurrentActiveWindow( _ownerWindowType ) && go != this && go != startBattleButton) {
				HideBattlePanel();
			}

		}
	
	}
}
