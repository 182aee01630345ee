/*
 * Scenario command that finds the bank screen by tag and scrolls it to the category given at
 * construction. It finishes when the scroll reports completion.
 */
using CasualPoker.Model.Bank;

namespace CasualPoker.View.Scenarios
{
	public class SCScrollToBankCategory : SCScrollInBank
	{
		private readonly EBankCategory _category;

		public SCScrollToBankCategory(EBankCategory cat)
		{
			_category = cat;
		}

		protected override void StartInternal()
		{
			var bankScreen = FindBank();
			bankScreen.ScrollTo(_category, OnScrollComplete);
		}
	}
}
