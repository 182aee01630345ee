/*
 * Parameters for the waiting window: a cancel callback, and the outgoing friend name read from
 * PlayerPrefs at construction. A name saved after construction is not reflected. CancelRequset
 * fires the callback, and the window type is marked urgent and single.
 */
using System;
using NorleTia.WinSystem;
using CasualPoker.Storage;
using UnityEngine;

namespace CasualPoker.View.Windows.FriendBattle
{
	public class WaitForBattleResponseWindowInfo : BaseWindowInfo
	{
		public readonly string playerName;
		public readonly Action cancelCallback;

		public override WindowType windowType { get { return PokerWindowType.Get(EWindowType.BattleWaiting); } }
		public override bool isUrgent { get { return true; } }
		protected override bool isSingle{ get {return true; } }

		public WaitForBattleResponseWindowInfo(Action cancelCallback)
		{
			var name = PlayerPrefs.GetString(CookieKeys.OUTGOING_FRIEND_NAME_KEY);
			this.cancelCallback = cancelCallback;
			playerName = name;
		}

		public void CancelRequset()
		{
			cancelCallback.Fire();
		}
	}
}
