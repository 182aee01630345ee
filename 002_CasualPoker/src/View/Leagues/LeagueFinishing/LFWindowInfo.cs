/*
 * Carries the data for the league result window: the profile, the finish event and the leagues
 * controller, plus the icon position that LFWindow writes on close. CallCollectReward raises
 * CollectRewardEvent with this info. GetLeague and GetNewLeague look up the old and new leagues in
 * game data by the ids in the event's league data.
 */
using System;
using NorleTia.WinSystem;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.Leagues;
using CasualPoker.Model.Events;
using CasualPoker.Model.Leagues;
using CasualPoker.View.Windows;
using CasualPoker.View.Windows.PlayerProfile;
using UnityEngine;

namespace CasualPoker.View.Leagues.LeagueFinishing
{
	/// <summary>
	/// Параметры для окна результата завершения лиги
	/// </summary>
	public class LFWindowInfo : BaseWindowInfo
	{
		public readonly ProfileParams profileParams;
		public readonly LeagueFinishEvent leagueEvent;
		public readonly ILeaguesController leagues;
		
		/// <summary>
		/// Written by LFWindow when its close animation starts, and read by LFEventController to
		/// build the league change window info.
		/// </summary>
		public Vector3 iconStartPos;

		public event Action<LFWindowInfo> CollectRewardEvent;
		
		public LFWindowInfo(ProfileParams pp, LeagueFinishEvent e, ILeaguesController lc)
		{
			profileParams = pp;
			leagueEvent = e;
			leagues = lc;
		}

		public bool hasBonuses
		{
			get
			{
				return leagueEvent.bonuses.Length > 0;
			}
		}

		public LeagueFinishEvent.LeagueData.EProgress leagueProgress
		{
			get
			{
				return leagueEvent.leagueData.progress;
			}
		}

		public void CallCollectReward()
		{
			CollectRewardEvent.Fire(this);
		}

		public League GetLeague()
		{
			return GameDataHelper.GetLeague(profileParams.gameData, leagueEvent.leagueData.leagueId);
		}
		
		public League GetNewLeague()
		{
			return GameDataHelper.GetLeague(profileParams.gameData, leagueEvent.leagueData.newLeagueId);
		}

		public override WindowType windowType
		{
			get
			{
				return PokerWindowType.Get(EWindowType.LeagueFinishing);
			}
		}
		
		public override bool isUrgent
		{
			get
			{
				return false;
			}
		}
		
		protected override bool isSingle
		{
			get
			{
				return false;
			}
		}
		
		/// <summary>
		/// Two infos count as equal when their finish events are equal by Equals.
		/// </summary>
		protected override bool IsEqual(BaseWindowInfo info)
		{
			var i = info as LFWindowInfo;
			return this.leagueEvent.Equals(i.leagueEvent);
		}
	}
}
