/*
 * Base for scenario commands that scroll the bank screen. Subclasses start a scroll and pass
 * OnScrollComplete, which finishes the command unless ClearAll has already run.
 */
using CasualPoker.Logic.Base;
using CasualPoker.View.Bank;

namespace CasualPoker.View.Scenarios
{
	public abstract class SCScrollInBank : ScenarioCommand
	{
		private const string TAG = "BankScreen";

		private bool _cleared;

		protected override void ClearAll()
		{
			_cleared = true;
		}

		protected void OnScrollComplete()
		{
			if(!_cleared)
			{
				Finish();
			}
		}

		protected static BankScreen FindBank()
		{
			return GameObjectUtils.GetObjectWithTag<BankScreen>(TAG);
		}
	}
}
