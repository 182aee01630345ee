/*
 * Renders one player row of the league rating: avatar, name, points, place, prize markers, a
 * promotion or relegation indicator and the row's reward. SetData keeps the player so that a click
 * can pass its id to the shared context. The context also decides whether the user highlight is
 * shown.
 */
using CasualPoker.Model.Leagues;
using CasualPoker.Model.Ratings;
using JetBrains.Annotations;
using UnityEngine;

namespace CasualPoker.View.Leagues.LeagueRatings {

public class LRPlayerSlot : LRBaseSlot {

	[SerializeField]
	protected UILabel _place;

	[SerializeField]
	protected ImageLoader _avatar;

	[SerializeField]
	protected UILabel _name;

	[SerializeField]
	protected GameObject _userView;

	[SerializeField]
	protected UILabel _pointsValue;

	[SerializeField]
	protected UISprite _changeLeagueIndicator;

	[SerializeField]
	protected LRIndicatorColors _indicatorColors;

	[SerializeField]
	protected GameObject[] _prizeViews;

	[SerializeField]
	protected GameObject _notPrizeView;

	[SerializeField]
	protected GameObject _commonPrizeView;

	LeaguePlayerData _playerData;


	override public LRContentData.EState targetState {
		get { return LRContentData.EState.SimplePlayer; }
	}


	override public void SetData(LRContentData data) {
		_playerData = data.playerData;

		// A null or empty avatar URL shows the default image instead of loading one.
		if (string.IsNullOrEmpty(_playerData.avatarUrl)) {
			_avatar.ShowDefaultImage();
		} else {
			_avatar.LoadPhoto(_playerData.avatarUrl);
		}

		_name.text = _playerData.name;
		if (_userView != null) {
			_userView.SetActive(_context.IsNeedToShowUserView(_playerData.id));
		}

		_pointsValue.text = _playerData.value.ToString("N0");
		UpdatePlace(_playerData.place);

		TryToShowReward(data);
	}


	[UsedImplicitly]
	public void OnSlotClick() {
		_context.OnClickPlayerSlot(_playerData.id);
	}


	/// <summary>
	/// With three prize views, place 2 activates only the second prize view plus the common prize
	/// view; place 4 activates none of them and shows the not-prize view instead.
	/// </summary>
	protected virtual void UpdatePlace(int place) {
		_place.text = place.ToString("N0");

		UpdateIndicator(place);

		if (_prizeViews != null) {
			for (int i = 0; i < _prizeViews.Length; i++) {
				_prizeViews[i].SetActive(place == i + 1);
			}

			if (_notPrizeView != null) {
				_notPrizeView.SetActive(place > _prizeViews.Length);
			}

			if (_commonPrizeView != null) {
				_commonPrizeView.SetActive(place <= _prizeViews.Length);
			}
		}
	}


	void UpdateIndicator(int place) {
		bool enable = false;

		// Up is checked first. With placesUp 3, placesDown 5 and 50 players, places 1 to 3 get the
		// up colour, places 46 to 50 the down colour, and the indicator is hidden for places 4 to
		// 45.
		if (place <= _context.league.placesUp) {
			enable = true; 
			_changeLeagueIndicator.color = _indicatorColors.upLeagueIndicatorColor;

		} else if (place > _context.userCountInLeague - _context.league.placesDown) {
			enable = true; 
			_changeLeagueIndicator.color = _indicatorColors.downLeagueIndicatorColor;
		}
		_changeLeagueIndicator.cachedGameObject.SetActive(enable);
	}
}

}  // LeagueRatings
