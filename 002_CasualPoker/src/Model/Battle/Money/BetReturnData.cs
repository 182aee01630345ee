/*
 * Adds the player's current bet to BaseReturnData; the constructor takes currentBet third, before
 * returnAmount.
 */
namespace CasualPoker.Model.Battle.Money
{
	public class BetReturnData : BaseReturnData
	{
		public readonly int currentBet;

		public BetReturnData(int userId, int cash, int currentBet, int returnAmount)
            : base(userId, cash, returnAmount)
		{
			this.currentBet = currentBet;
		}
	}
}
