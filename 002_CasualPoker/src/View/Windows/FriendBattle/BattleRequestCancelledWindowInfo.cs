/*
 * Parameters for the declined-request notice. It carries no data and only selects that window
 * type, marked urgent and single.
 */
using NorleTia.WinSystem;

namespace CasualPoker.View.Windows.FriendBattle
{
	public class BattleRequestCancelledWindowInfo : BaseWindowInfo
	{
		public override WindowType windowType { get { return PokerWindowType.Get(EWindowType.BattleRequestDeclinedByOpp); } }

		public override bool isUrgent { get { return true; } }
		protected override bool isSingle { get { return true; } }

		public BattleRequestCancelledWindowInfo()
		{
		}
	}
}
