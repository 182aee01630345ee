/*
 * Extends BaseReturnData's user id, cash and return amount with a bank amount.
 */
namespace CasualPoker.Model.Battle.Money
{
	public class BankReturnData : BaseReturnData
	{
		public readonly int bank;

		public BankReturnData(int userId, int cash, int bank, int returnAmount)
            : base(userId, cash, returnAmount)
		{
			this.bank = bank;
		}
	}
}
