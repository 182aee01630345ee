/*
 * Full-screen, blurred profile window for one player. Init moves the bottom close button into a
 * scroll border view and listens to the clan part's events. onShow takes the
 * PlayerProfileWindowInfo and either fills the content at once, when the profile is already there,
 * or waits for OnDataReady. LoadingComplete then runs SetProfileData. It fills the clan, league,
 * stats, hero, abilities, name and best combination, then aligns the rows. OnClose destroys
 * spawned cards and stops a running rename; OnClearState releases the info and its subscriptions.
 */
using NorleTia.WinSystem;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.Localization;
using CasualPoker.Logic.Controllers.States;
using CasualPoker.View.Pvp;
using CasualPoker.View.SceneViews.Battle.Cards;
using CasualPoker.View.SceneViews.Heroes.Abilities;
using CasualPoker.View.SceneViews.Heroes.Cards;
using CasualPoker.View.Windows.Loading;
using Utils.Behaviours;
using Utils.Ngui;
using UnityEngine;

namespace CasualPoker.View.Windows.PlayerProfile
{
public class PlayerProfileWindow : PokerWindowWithLoading
{
	#region Variables

	[UnityEngine.SerializeField]
	protected UILabel playerName;
	[UnityEngine.SerializeField]
	protected ImageLoader avatar;
	[UnityEngine.SerializeField]
	protected UISprite _heroIcon;
	[UnityEngine.SerializeField]
	protected UILabel heroFeatures;
	[UnityEngine.SerializeField]
	protected UILabel heroCardsFound;

	[UnityEngine.SerializeField]
	protected UIGrid abilitiesGrid;
	[UnityEngine.SerializeField]
	protected AbilityCard abilityCardPrefab;

	[UnityEngine.SerializeField]
	protected UIGrid combinationGrid;
	[UnityEngine.SerializeField]
	protected CardView cardPrefab;
	[UnityEngine.SerializeField]
	protected UILabel combinationName;
	[UnityEngine.SerializeField]
	protected GameObject _allCombinationView;

	[UnityEngine.SerializeField]
	protected UILabel gamesPlayed;
	[UnityEngine.SerializeField]
	protected UILabel wins;
	[UnityEngine.SerializeField]
	protected UILabel winsInRow;
	[UnityEngine.SerializeField]
	protected UILabel maxLeague;

	[UnityEngine.SerializeField]
	protected UIScrollView _mainScrollView;
	[UnityEngine.SerializeField]
	protected ScrollContentBorderView _borderViewPrefab;
	[UnityEngine.SerializeField]
	protected Transform _bottomCloseButton;

	[UnityEngine.SerializeField]
	protected GameObject _changeNameButtonContainer;
	[UnityEngine.SerializeField]
	protected GameObject _changeNameWarning;

	[UnityEngine.SerializeField]
	protected PlayerProfileClanPart _clanPart;
	[UnityEngine.SerializeField]
	protected PlayerProfileLeaguePart _leaguePart;

	[UnityEngine.SerializeField]
	protected AlignRow _alignRowObjects;

	private UpdateUserName _updateNameState;

	private HeroSelectionButton _heroAvatar;

	private PlayerProfileWindowInfo _info;
	#endregion

	#region Poker Window Properties
	protected override EWindowType pokerWindowType {
		get { return EWindowType.PlayerProfile; }
	}

	public override bool isWholeScreenWindow {
		get { return true; }
	}

	public override bool isNeedToUseBlur {
		get { return true; }
	}
	#endregion

	#region Public methods
	/// <summary>
	/// Renaming starts only when the shown profile belongs to the local user. The state is kept so
	/// OnClose can terminate it.
	/// </summary>
	[JetBrains.Annotations.UsedImplicitly] public void ChangeName() {
		if (_info.data.playerData.id == _info.profileParams.user.playerData.id) {
			_updateNameState = new UpdateUserName (OnUpdateNameFinished, Singleton<MainViewController>.instance.nameProvider, Singleton<MainViewController>.instance.mainLogicController.commandDispatcher, false);
			_updateNameState.Run ();
		}
	}
	#endregion

	#region Protected / Private methods
	protected override void Init() {
		// The border view is spawned as a child and set, with its children, to the window's layer.
		// The close button is then reparented under its bottom part.
		var borderView = GameObjectUtils.AddChildSimple<ScrollContentBorderView>(transform, _borderViewPrefab);
		borderView.InitAndDisconnectBottom(_mainScrollView);
		borderView.transform.SetLayerRecursively(gameObject.layer);
		_bottomCloseButton.SetParent(borderView.bottomParent);

		// Subscribed once in Init; the clan part is a serialized child of this window.
		_clanPart.ShowClanEvent += OnShowClanEvent;
		_clanPart.ViewUpdateEvent += OnViewUpdateEvent;
		base.Init();
	}
	protected override void onShow(BaseWindowInfo info) {
		base.onShow(info);
		// The window must be shown with a PlayerProfileWindowInfo; any other info type leaves
		// _info null.
		_info = info as PlayerProfileWindowInfo;
		if (_info.data != null) {
			LoadingComplete();
		}
		else {
			_info.OnDataReady += OnDataReady;
		}
	}
	protected override void OnClearState() {
		base.OnClearState();
		// Removes the stored profile for this player from userProfiles and unhooks both data
		// handlers before the info is dropped.
		if (_info != null) {
			_info.RemoveCachedProfileInfo();
			_info.OnDataReady -= OnDataReady;
			_info.Dispose();
			_info = null;
		}
	}

	protected override void LoadingComplete() {
		base.LoadingComplete();
		SetProfileData();
	}
	protected override void OnClose() {
		base.OnClose();
		// SetProfileData spawns ability and combination cards anew on every show, so they are
		// destroyed here to keep the next showing from stacking duplicates.
		GameObjectUtils.ClearChildren(this.abilitiesGrid.gameObject);
		GameObjectUtils.ClearChildren(this.combinationGrid.gameObject);

		this._mainScrollView.ResetPosition();
		
		if (_updateNameState != null) {
			_updateNameState.Terminate ();
		}
	}

	protected override IOpenCloseAnimation CreateRealOpenCloseAnimation() {
		return new WindowEmptyAnimation();
	}

	private void OnViewUpdateEvent()
	{
		_alignRowObjects.Align();
	}

	private void OnShowClanEvent()
	{
		// Needs loaded data with a clan; the clan profile is opened through a helper that also
		// closes this player profile.
		if (_info != null && _info.data.playerData.clan != null)
		{
			Clans.Profile.ClanProfileWindowInfo.ShowAndClosePlayerProfile(_info.data.playerData.clan.id, _info.profileParams);
		}
	}

	private void OnDataReady() {
		LoadingComplete();
	}
	private void SetProfileData() {
		// Whatever CreateIfNeeded returns is passed on. A null result makes the clan part hide its
		// role buttons and show the clan-info button.
		_clanPart.SetData(_info.data.playerData.clan, Clans.Roles.ClanRoleProfileController.CreateIfNeeded(_info.profileParams, _info.data.playerData));
		_leaguePart.SetData(_info.data.leagueData, _info.profileParams.gameData);
		SetStats();
		SetHeroData();
		SetAbilities();
		SetPlayerData();
		SetCombination();
		// Runs last, after every part has switched its children on or off.
		_alignRowObjects.Align();
	}

	private void OnUpdateNameFinished(bool success)
	{
		// Only a successful rename clears the cached profile and closes the window. On failure the
		// window stays open, and the state stays referenced for OnClose.
		if (success) {
			_info.OnUsersNameChange ();
			_updateNameState = null;
			Close ();
		}
	}

	private void SetPlayerData() {
		playerName.text = _info.data.playerData.name;
		avatar.LoadPhoto(_info.data.playerData.avatarUrl, null);
		_changeNameButtonContainer.SetActive (_info.changeNameAvailable);
		// The warning shows only when renaming is offered and lastNameChange is set.
		_changeNameWarning.SetActive (_info.changeNameAvailable && _info.lastNameChange);
	}
	private void SetHeroData() {
		NGUIUtils.SetSprite(_heroIcon, ViewConstants.GetHeroSelectionIcon(_info.data.heroData.id));
		heroFeatures.text = _info.profileParams.gameData.GetHeroById(_info.data.heroData.id).passiveDesc;
		heroCardsFound.text = LocalizationHelper.GetProgressString(_info.data.heroData.abilitiesOpened, _info.data.heroData.abilitiesTotal);
	}
	private void SetStats() {
		gamesPlayed.text = _info.data.battlesTotal.ToString("N0");
		wins.text = _info.data.battlesWon.ToString("N0");
		winsInRow.text = _info.data.battlesWonInRow.ToString("N0");
		var lg = GameDataHelper.GetLeague(_info.profileParams.gameData, _info.data.maxLeagueId);
		maxLeague.text = lg.title;
	}
	
	private void SetAbilities() {
		// One simplified ability card per id in the battle deck, in deck order. A click on a card
		// opens its detail window through ClickHandler.
		for (var i = 0; i < _info.data.battleDeck.Length; i++) {
			var abcNew = GameObjectUtils.AddChildSimple(abilitiesGrid.transform, abilityCardPrefab);
			var abilityId = _info.data.battleDeck[i];
			var ad = _info.profileParams.gameData.GetAbilityData(_info.data.heroData.id, abilityId);
			abcNew.Init();
			abcNew.SetData(ad, true);
			abcNew.EnableSimplifiedView();
			abcNew.OnRequestToOpenWindow += ClickHandler;
		}
		abilitiesGrid.Reposition();
	}
	private void SetCombination() {
		// A combination counts only when it is defined and has at least one card; otherwise the
		// whole block is hidden and no cards are spawned.
		var hasBestCombination = _info.data.bestCombination != Model.Battle.ECombination.Undefined && _info.data.bestCombinationCards.Length > 0;
		_allCombinationView.SetActive(hasBestCombination);

		if (hasBestCombination)
		{
			combinationName.text = LocalizationHelper.GetCombinationName(_info.data.bestCombination);
			for (var i = 0; i < _info.data.bestCombinationCards.Length; i++) {
				var cardNew = GameObjectUtils.AddChildSimple(combinationGrid.transform, cardPrefab, true, true);
				cardNew.SetCard(_info.data.bestCombinationCards[i]);
				cardNew.ShowValue();
			}
			combinationGrid.Reposition();
		}
	}
	private void ClickHandler(AbilityCard card) {
		var cardWindowInfo = AbilityCardWindowInfo.CreateSimplifiedView(card.data);
		Singleton<WinManager>.instance.ShowWindow(cardWindowInfo);
	}
	#endregion
}
}
