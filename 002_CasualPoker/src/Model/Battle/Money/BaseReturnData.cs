/*
 * Immutable base for money return results that holds the user id, the cash value and the returned
 * amount; BankReturnData and BetReturnData each add one field.
 */
namespace CasualPoker.Model.Battle.Money
{
	public class BaseReturnData
	{
		public readonly int cash;
		public readonly int userId;
		public readonly int returnAmount;

		public BaseReturnData(int userId, int cash, int returnAmount)
		{
			this.cash = cash;
			this.userId = userId;
			this.returnAmount = returnAmount;
		}
	}
}
