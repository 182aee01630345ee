/*
 * Window shown while waiting for a friend's answer to a battle request. It displays the outgoing
 * friend name read from PlayerPrefs, not the name in its info. The back button cannot close it.
 * CancelRequest closes the window first and then runs the info's cancel callback.
 */
using NorleTia.WinSystem;
using CasualPoker.Storage;
using UnityEngine;

namespace CasualPoker.View.Windows.FriendBattle
{
	public class WaitForBattleResponseWindow : PokerBaseWindow
	{
		[SerializeField]
		protected UILabel playerName;

		private WaitForBattleResponseWindowInfo _info;

		protected override EWindowType pokerWindowType
		{
			get { return EWindowType.BattleWaiting; }
		}

		public override bool canBeClosedWithBackButton
		{
			get{ return false; }
		}

		protected override void onShow(BaseWindowInfo info)
		{
			_info = info as WaitForBattleResponseWindowInfo;

			var name = PlayerPrefs.GetString(CookieKeys.OUTGOING_FRIEND_NAME_KEY);
			playerName.text = name;
		}

		public void CancelRequest()
		{
			Close();
			_info.CancelRequset();
		}
	}
}
