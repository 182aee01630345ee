/*
 * Notice that an outgoing battle request was declined. It shows the saved outgoing friend name and
 * closes itself after two seconds.
 */
using NorleTia.WinSystem;
using CasualPoker.Storage;
using UnityEngine;

namespace CasualPoker.View.Windows.FriendBattle
{
	public class BattleRequestCanceledWindow : PokerBaseWindow
	{
		[SerializeField]
		protected UILabel playerName;

		private BattleRequestCancelledWindowInfo _info;

		protected override EWindowType pokerWindowType
		{
			get { return EWindowType.BattleRequestDeclinedByOpp; }
		}

		protected override void onShow(BaseWindowInfo info)
		{
			const float SHOW_MESSAGE_DELAY = 2f;

			_info = info as BattleRequestCancelledWindowInfo;

			var name = PlayerPrefs.GetString(CookieKeys.OUTGOING_FRIEND_NAME_KEY);
			// The key is removed once read. A later window gets an empty string unless a new
			// request stores the name again.
			PlayerPrefs.DeleteKey(CookieKeys.OUTGOING_FRIEND_NAME_KEY);

			Timer.instance.AddDelayCall( Close, SHOW_MESSAGE_DELAY);

			 playerName.text = name;
		}

		protected override void OnClearState()
		{
			// _info is set only in onShow, so the pending Close is removed only if the window was
			// actually shown.
			if (_info != null)
				Timer.instance.Remove(Close);
		}
	}
}
