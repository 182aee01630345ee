/*
 * Parameters for the incoming battle request window: the friend's name and the accept and cancel
 * callbacks. The window is marked urgent and single. The constructor also saves the name in
 * PlayerPrefs under the incoming friend key, so the name outlives this object.
 */
using System;
using NorleTia.WinSystem;
using CasualPoker.Storage;
using UnityEngine;

namespace CasualPoker.View.Windows.FriendBattle
{
	public class BattleIncomingRequestWindowInfo : BaseWindowInfo
	{
		public readonly string _friendName;
		public readonly Action _acceptCalback;
		public readonly Action _cancelCalback;

		public override WindowType windowType { get { return PokerWindowType.Get(EWindowType.BattleIncomingRequest); } }

		public override bool isUrgent { get { return true; } }
		protected override bool isSingle { get { return true; } }

		public BattleIncomingRequestWindowInfo(string friendName, Action acceptCallback, Action cancelCallback)
		{
			_friendName = friendName;
			_acceptCalback = acceptCallback;
			_cancelCalback = cancelCallback;
			PlayerPrefs.SetString(CookieKeys.INCOMING_FRIEND_NAME_KEY, friendName);
		}
	}
}
