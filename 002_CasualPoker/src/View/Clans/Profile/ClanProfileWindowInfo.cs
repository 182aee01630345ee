/*
 * Carries a clan id and ProfileParams into the clan profile window and keeps that clan's ClanInfo
 * current. It is built only through ShowAndClosePlayerProfile. At construction it takes any cached
 * clan, or else asks clanProfiles for it. It listens to both profile and users updates, and an
 * update for this clan replaces data and fires GetDataEvent. Dispose must be called to drop those
 * listeners.
 */
using System;
using NorleTia.WinSystem;
using CasualPoker.Dto.Request;
using CasualPoker.Dto.Request.Clans;
using CasualPoker.Logic.Controllers.Clans;
using CasualPoker.Model;
using CasualPoker.Model.Clans;
using CasualPoker.View.Windows;
using CasualPoker.View.Windows.PlayerProfile;

namespace CasualPoker.View.Clans.Profile
{
	public class ClanProfileWindowInfo : BaseWindowInfo
	{
		public readonly ProfileParams profileParams;

		private readonly int _clanId;
		
		public int clanId { get { return _clanId; } }
		
		public ClanInfo data { get; private set; }
		
		private ClanProfileWindowInfo(int clanId, ProfileParams pp)
		{
			_clanId = clanId;
			profileParams = pp;
			data = profileParams.clanProfiles.TryGetClan(_clanId);

			profileParams.clanProfiles.GetClanProfile += OnGetClanProfile;
			profileParams.clanProfiles.UsersUpdate += OnGetClanProfile;
			
			// data stays null until OnGetClanProfile receives this clan, so the window shows
			// loading until then.
			if (data == null)
			{
				profileParams.clanProfiles.RequestClanInfo(_clanId);
			}
		}
		
		public static void ShowAndClosePlayerProfile(int clanId, ProfileParams pp)
		{
			PokerWinUtils.CloseWindow(EWindowType.PlayerProfile);
			
			var info = new ClanProfileWindowInfo(clanId, pp);
			WinManager.instance.ShowWindow(info);
		}
		
		public event Action GetDataEvent;

		public void RemoveCachedProfile()
		{
			profileParams.clanProfiles.RemoveInfo(_clanId);
		}
		
		public void Dispose()
		{
			profileParams.clanProfiles.GetClanProfile -= OnGetClanProfile;
			profileParams.clanProfiles.UsersUpdate -= OnGetClanProfile;
		}
		
		private void OnGetClanProfile(ClanInfo clanInfo)
		{
			// Updates for other clans also arrive here and are ignored.
			if (clanInfo.id == _clanId)
			{
				data = clanInfo;
				GetDataEvent.Fire();
			}
		}
		
		public override WindowType windowType { get { return PokerWindowType.Get(EWindowType.ClanProfile); } }
		public override bool isUrgent { get { return true; } }
		protected override bool isSingle { get { return false; } }
		
		protected override bool IsEqual(BaseWindowInfo info)
		{
			var castedInfo = info as ClanProfileWindowInfo;
			return _clanId == castedInfo._clanId;
		}
	}
}
