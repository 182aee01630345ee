/*
 * Window for an incoming friend battle request. It shows the sender's name and forwards Accept or
 * Cancel to the callbacks in its BattleIncomingRequestWindowInfo. The back button cannot close it,
 * so the player has to choose one.
 */
using NorleTia.WinSystem;
using UnityEngine;

namespace CasualPoker.View.Windows.FriendBattle
{
	public class BattleIncomingRequestWindow : UpperWindow
	{
		[SerializeField] protected UILabel friendName;

		private BattleIncomingRequestWindowInfo _winInfo;

		private BaseOpenCloseAnimation _animation;

		protected override EWindowType pokerWindowType
		{
			get { return EWindowType.BattleIncomingRequest; }
		}

		public override bool canBeClosedWithBackButton
		{
			get{ return false; }
		}

		protected override void onShow(BaseWindowInfo info)
		{
			// The info must be a BattleIncomingRequestWindowInfo. Any other type leaves _winInfo
			// null, and the next line throws.
			_winInfo = info as BattleIncomingRequestWindowInfo;

			friendName.text = _winInfo._friendName;
		}

		public void AcceptRequest()
		{
			_winInfo._acceptCalback.Fire();
		}

		public void CancelRequest()
		{
			_winInfo._cancelCalback.Fire();
		}
	}
}
