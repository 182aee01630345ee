/*
 * Shows the result of a finished league: the league icon and title, the player's place, either a
 * reward list or a no-reward view, and a zone label and color for moving up, moving down or
 * staying. Its close animation fades a set of widgets through LFWindowAnimation, wrapped in an
 * OverrideAnimation. When closing starts, the window hides the league icon and stores the icon's
 * window-local position on the info. It then asks the info to collect the reward, so the league
 * change window can start its icon flight from the same spot.
 */
using NorleTia.WinSystem;
using CasualPoker.Model.Events;
using CasualPoker.Model.Leagues;
using CasualPoker.View.Clans.ClanIcons;
using CasualPoker.View.Leagues.LeagueRatings;
using JetBrains.Annotations;
using UnityEngine;

namespace CasualPoker.View.Leagues.LeagueFinishing
{
	/// <summary>
	/// Окно с результатом перемещений между лигами и наградами
	/// </summary>
	public class LFWindow : CasualPoker.View.Windows.PokerBaseWindow
	{
		private const string KEY_ZONE_UP = "ET_LEAGUE_FINISH_ZONE_UP";
		private const string KEY_ZONE_DOWN = "ET_LEAGUE_FINISH_ZONE_DOWN";
		private const string KEY_ZONE_SAME = "ET_LEAGUE_FINISH_ZONE_SAME";
		
		[SerializeField]
		protected PrefabIcon _leagueIcon;
		
		[SerializeField]
		protected UILabel _leagueTitle;
		
		[SerializeField]
		protected UILabel _place;
		
		[SerializeField]
		protected GameObject _hasRewardView;

		[SerializeField]
		protected GameObject _noRewardView;
		
		[SerializeField]
		protected UILabel _zoneResultLabel;
		
		[SerializeField]
		protected UIWidget _zoneIndicator;
		
		[SerializeField]
		protected GameObject _sameZoneView;
		
		[SerializeField]
		private LRIndicatorColors _zoneColors;
		
		[SerializeField]
		protected LRRewardList _rewardList;

		[SerializeField]
		protected UIRect[] _closingAlphaObjects;
		
		/// <summary>
		/// Set in onShow. OnCloseAnimStart checks it for null, so a close before any show skips the
		/// reward call.
		/// </summary>
		private LFWindowInfo _info;
		private LFWindowAnimation _closeAnimation;

		protected override CasualPoker.View.Windows.EWindowType pokerWindowType
		{
			get
			{
				return CasualPoker.View.Windows.EWindowType.LeagueFinishing;
			}
		}

		public override bool canBeClosedWithBackButton
		{
			get
			{
				return false;
			}
		}
		
		protected override void onShow(BaseWindowInfo info)
		{
			base.onShow(info);
			
			// _closeAnimation is assigned only in CreateOpenCloseAnimation, so that method must
			// run before onShow. Restoring alpha to 1 undoes the fade left over from a previous
			// close.
			_closeAnimation.ResetToStart();
			_info = info as LFWindowInfo;
		
			var league = _info.GetLeague();
			_leagueIcon.gameObject.SetActive(true);
			_leagueIcon.SetId(league.id);
            
			_leagueTitle.text = league.title;
			
			_place.text = _info.leagueEvent.leagueData.place.ToString();
			
			var hasBonuses = _info.hasBonuses;
			_hasRewardView.SetActive(hasBonuses);
			_noRewardView.SetActive(!hasBonuses);
			
			// The reward list is filled only when the event has bonuses.
			if (hasBonuses)
			{
				 _rewardList.SetData(_info.leagueEvent.bonuses, _info.profileParams.gameData);
			}
			
			UpdateZoneResult();
		}

		private void UpdateZoneResult()
		{
			var leagueData = _info.leagueEvent.leagueData;
			
			var color = Color.white;
			var key = KEY_ZONE_SAME;
			// The zone indicator shows only when the league changed; otherwise the same-zone view
			// shows. Color and key start as white and the same-zone text. Down is checked before
			// up, so if both flags were set, the down color and text win.
			var showZone = !leagueData.isSameLeague;
			
			if (leagueData.isDownLeague)
			{
				color = _zoneColors.downLeagueIndicatorColor;
				key = KEY_ZONE_DOWN;
			}
			else if (leagueData.isUpLeague)
			{
				color = _zoneColors.upLeagueIndicatorColor;
				key = KEY_ZONE_UP;
			}
			
			_sameZoneView.SetActive(!showZone);
			_zoneIndicator.color = color;
			_zoneIndicator.gameObject.SetActive(showZone);
			
			_zoneResultLabel.color = color;
			_zoneResultLabel.text = Locale.GetText(key);
		}
		
		protected override IOpenCloseAnimation CreateOpenCloseAnimation()
		{
			_closeAnimation = new LFWindowAnimation(_closingAlphaObjects);
			
			var overrideAnimation = new CasualPoker.View.Windows.OverrideAnimation(transform);
			overrideAnimation.SetOverrideCloseAnimation(_closeAnimation);
			
			return overrideAnimation;
		}

		
		protected override void OnCloseAnimStart()
		{
			base.OnCloseAnimStart();
			
			if (_info != null)
			{
				// прячем лого лиги
				_leagueIcon.gameObject.SetActive(false);
				
				// запоминаем позицию
				var leagueIconPos = _leagueIcon.transform.position;
				// InverseTransformPoint turns the world position into this window's local space,
				// because the change window places its old icon by local position. This step must
				// come before CallCollectReward, which leads to iconStartPos being read.
				_info.iconStartPos = transform.InverseTransformPoint(leagueIconPos); 
				
				// передача команды на сервер
				_info.CallCollectReward();
			}
		}
		
		
		[UsedImplicitly]
		public void OnClickCollectReward()
		{
			// Ignores taps while an animation runs, so a second tap cannot start another close.
			if (isAnimationInProgress)
			{
				return;
			}
			
			Close();
		}
		
		[UsedImplicitly]
		public void OnClickShowScoreboard()
		{
			var info = new LRWindowInfo(_info.profileParams, _info.leagues, _info.leagueEvent.leagueData.leagueListId, _info.leagueEvent.leagueData.leagueId);
			Singleton<WinManager>.instance.ShowWindow(info);
		}

	}
}
