/*
 * Fills one league card: the icon, the title with spaces turned into line breaks, the rounded
 * experience prize, rewards for places 1 to 3, the daily capsule value, the best place and a
 * current league marker.
 */
using System;
using System.Collections.Generic;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.Localization;
using CasualPoker.Model.Leagues;
using CasualPoker.View.Clans.ClanIcons;
using CasualPoker.View.Leagues.LeagueRatings;
using Utils.Ngui;
using UnityEngine;

namespace CasualPoker.View.Leagues.LeagueInfo
{
	public class LISlot : MonoBehaviour
	{
		private const int PLACE_REWARD_COUNT = 3;
		
		[SerializeField]
		protected PrefabIcon _icon;
		
		[SerializeField]
		protected UILabel _title;
		
		[SerializeField]
		protected UILabel _expPrizeValue;
		
		[SerializeField]
		protected LIRewardListSmall _rewardPrefab;
		
		[SerializeField]
		protected UIGrid _rewardGrid;
		
		[SerializeField]
		protected UILabel _capsuleDailyValue;
		
		[SerializeField]
		protected GameObject _bestPlaceAllView;
		
		[SerializeField]
		protected UILabel _bestPlaceValue;
		
		[SerializeField]
		protected GameObject _currentLeague;
		
		/// <summary>
		/// Created on the first SetData and reused afterwards, so the grid keeps three entries
		/// however often the slot is refilled.
		/// </summary>
		private List<LIRewardListSmall> _rewards;
		
		public void SetData(League league, int bestPlace, bool isCurrentLeague, IGameDataController gameData)
		{
			_icon.SetId(league.id);
			
			// добавляем перенос строки, что-бы убрать длинное слово league3
			_title.text = league.title.Replace(' ', '\n');
			
			_expPrizeValue.text = GetRoundExpPrize(league).ToString("N0");

			if (_rewards == null)
			{
				_rewards = NGUIUtilsALNOMEXDependent.AddChildren(_rewardGrid, _rewardPrefab, PLACE_REWARD_COUNT);
			}

			for (int i = 0; i < PLACE_REWARD_COUNT; i++)
			{
				var num = i + 1;
				// Places are 1-based, so index 0 shows place 1.
				var info = league.FindRewardForPlace(num);
				_rewards[i].SetPlace(num);
				_rewards[i].SetData(info.reward, gameData);
			}
			
			_capsuleDailyValue.text = league.capsuleDailySoft.ToString("N0");

			// A best place of zero or below hides the whole best place view.
			var hasBestPlace = bestPlace > 0;
			_bestPlaceAllView.SetActive(hasBestPlace);

			if (hasBestPlace)
			{
				_bestPlaceValue.text = LocalizationHelper.GetPlace(bestPlace);
			}
			
			_currentLeague.SetActive(isCurrentLeague);
		}
		

		
		
		/// <summary>
		/// Rounds the total down by integer division. A total below 1000 is kept as it is, a total
		/// up to 100000 drops to hundreds, and a larger total drops to thousands. For example,
		/// 12345 becomes 12300 and 123456 becomes 123000. Exactly 100000 stays 100000, because only
		/// totals above it use thousands.
		/// </summary>
		private long GetRoundExpPrize(League l)
		{
			long exp = l.GetAllExpPrize();
			
			if (exp < 1000)
			{
				// меньше 1000, округлять больше не надо
				return exp;
			}
			
			var toRound = 100;
			
			if (exp > 100000)
			{
				// больше 100000, округлим до тысяч
				toRound = 1000;
			}
			
			return exp / toRound * toRound;
		}
	}
}
