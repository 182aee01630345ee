/*
 * Holds the old and new league, the progress direction and the icon start position for the league
 * change window. LFEventController builds it when a reward is collected. It reports itself as
 * urgent and single.
 */
using NorleTia.WinSystem;
using CasualPoker.Model.Events;
using CasualPoker.Model.Leagues;
using CasualPoker.View.Windows;
using UnityEngine;

namespace CasualPoker.View.Leagues.LeagueFinishing
{
	/// <summary>
	/// Параметры для окна анимации смены лиги
	/// </summary>
	public class LeagueChangeWindowInfo : BaseWindowInfo
	{
		public readonly League oldLeague;
		public readonly League newLeague;
		public readonly LeagueFinishEvent.LeagueData.EProgress leagueProgress;
		/// <summary>
		/// A local position in the result window's space, from which the old icon starts its
		/// flight.
		/// </summary>
		public readonly Vector3 startIconPosition;
		
		public LeagueChangeWindowInfo(League oldL, League newL, LeagueFinishEvent.LeagueData.EProgress lp, Vector3 iconPos)
		{
			oldLeague = oldL;
			newLeague = newL;
			leagueProgress = lp;
			startIconPosition = iconPos;
			
		}
		
		public override WindowType windowType
		{
			get
			{
				return PokerWindowType.Get(EWindowType.LeagueChange);
			}
		}
		
		public override bool isUrgent
		{
			get
			{
				return true;
			}
		}


		protected override bool isSingle
		{
			get
			{
				return true;
			}
		}
		
	}
}
