/*
 * Header for the active league. Besides the icon and title, it shows the promotion and relegation
 * place ranges, the user's place and points, and a countdown to the league's end that is refreshed
 * on every timer tick. Its two click handlers only raise events for the window.
 */
using System;
using CasualPoker.Logic.Controllers.Localization;
using CasualPoker.Model.Leagues;
using CasualPoker.Model.Ratings;
using CasualPoker.View.Clans.ClanIcons;
using JetBrains.Annotations;
using UnityEngine;
using Utils;

namespace CasualPoker.View.Leagues.LeagueRatings {

public class LRTopPart : LRBaseTopPart {

	public event Action ClickScrollToUser;
	public event Action ClickInfoButton;


	[SerializeField] protected GameObject _upContainer;
	[SerializeField] protected UILabel _placesUp;

	[SerializeField] protected GameObject _downContainer;
	[SerializeField] protected UILabel _placesDown;

	[SerializeField] protected UILabel _currentPlace;
	[SerializeField] protected UILabel _leagueTimeToEnd;
	[SerializeField] protected UILabel _userPoints;
	
	TimeMark _timeToEnd;


	public void Show(League l, LeaguePlayerData userData, TimeMark timeToEnd) {
		ShowLeague(l);

		// The localized template has its %Num% marker replaced by a range; a side with zero places
		// hides its container.
		string placesTemplate = Locale.GetText("ET_LEAGUE_RATINGS_NUM_PLACES");
		string number;  // "1-5", "96-100"
		if (l.placesUp > 0) {
			_upContainer.SetActive(true);

			number = LocalizationHelper.GetDiapasone(1, l.placesUp);
			_placesUp.text = placesTemplate.Replace("%Num%", number);
		} else {
			_upContainer.SetActive(false);
		}

		if (l.placesDown > 0) {
			_downContainer.SetActive(true);

			// With placesDown 3 the range is GetDiapasone(98, 100).
			number = LocalizationHelper.GetDiapasone(100 - l.placesDown + 1, 100);
			_placesDown.text = placesTemplate.Replace("%Num%", number);
		} else {
			_downContainer.SetActive(false);
		}

		_currentPlace.text = userData.place.ToString();
		_userPoints.text = userData.value.ToString("N0");

		_timeToEnd = timeToEnd;
		// Removing before adding keeps a repeated Show from registering the handler twice; the
		// direct call fills the label without waiting for the first tick.
		Singleton<Timer>.instance.Remove(OnTickTimer);
		Singleton<Timer>.instance.AddTickTimer(OnTickTimer);
		OnTickTimer();
	}


	[UsedImplicitly]
	public void OnInfoButtonClick() {
		ClickInfoButton.Fire();
	}


	[UsedImplicitly]
	public void OnYourPlaceClick() {
		ClickScrollToUser.Fire();
	}


	[UsedImplicitly]
	void OnDestroy() {
		Singleton<Timer>.instance.Remove(OnTickTimer);
	}


	void OnTickTimer() {
		_leagueTimeToEnd.text = LocalizationHelper.GetFormatTime(
			_timeToEnd.GetTimeToFinishAsInt(),
			true,
			2
		);
	}
}

}  // LeagueRatings
