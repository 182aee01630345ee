/*
 * Window info for the post-battle window. It carries the battle result, the user's id and battle
 * count, the game data and the OK callback, and from that result it answers whether the user won
 * and whether there is a reward.
 */
using NorleTia.WinSystem;
using CasualPoker.Logic.Controllers;
using CasualPoker.Model.Battle;
using CasualPoker.View.Windows;

namespace CasualPoker.View.SceneViews.Battle.Victory
{
    public class VictoryInfo : BaseWindowInfo
    {
        public readonly FinishBattleData finishBattleData;
        public readonly System.Action onOk;
        public readonly int userId;
        public readonly int battleCount;

        public readonly IGameDataController gameData;
        

		public VictoryInfo(FinishBattleData fbd, int userId, int battleCount, IGameDataController gameData,
			System.Action onOk)
		{
			finishBattleData = fbd;
			this.userId = userId;
			this.battleCount = battleCount;
			this.gameData = gameData;
			this.onOk = onOk;
		}

		public bool isUserWon
		{
			// A win only when the result's winnerId equals this user id.
			get { return userId == finishBattleData.winnerId; }
		}
		
		public override WindowType windowType
		{
			get { return PokerWindowType.Get(EWindowType.Victory); }
		}
		
		public override bool isUrgent
		{
			get { return false; }
		}
		
		protected override bool isSingle
		{
			get { return true; }
		}

		public bool hasReward
		{
			get { return finishBattleData.hasReward; }
		}
    }
}
