/*
 * Scenario command that scrolls the bank screen it finds to its promo section.
 */
namespace CasualPoker.View.Scenarios
{
	public class SCScrollToPromo : SCScrollInBank
	{
		protected override void StartInternal()
		{
			var bankScreen = FindBank();
			bankScreen.ScrollToPromo(OnScrollComplete);
		}
	}
}
