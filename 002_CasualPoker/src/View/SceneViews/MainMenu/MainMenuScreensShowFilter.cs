/*
 * Hides the Bank and Clans screens until the user has played enough battles, and shows every other
 * screen.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.View.GameScroll;

namespace CasualPoker.View.SceneViews.MainMenu
{
	public class MainMenuScreensShowFilter : IScreenShowFilter
	{
		private const int SHOW_BANK_BATTLE_COUNT = 2;

		private const int SHOW_CLANS_BATTLE_COUNT = 2;

		private readonly MainController _mainController;

		public MainMenuScreensShowFilter(MainController mc)
		{
			_mainController = mc;
		}

		public bool IsNeedToShow(string screenName)
		{
			if (screenName == "Bank")
			{
				// Two battles are needed: a battleCount of 1 hides the screen, while 2 or more
				// shows it.
				return _mainController.userController.user.battleCount >= SHOW_BANK_BATTLE_COUNT;
			}
			if (screenName == "Clans")
			{
				return _mainController.userController.user.battleCount >= SHOW_CLANS_BATTLE_COUNT;
			}
			return true;
		}
	}
}
