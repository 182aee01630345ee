/*
 * Finds the PvP screen and the bottom panel button controller in the scene by their tags.
 */
using CasualPoker.View.GameScroll;
using CasualPoker.View.Pvp;

namespace CasualPoker.View.SceneViews.MainMenu
{
	public static class MainMenuUtils
	{
		public static PvpScreen GetPvpScreen()
		{
			return GameObjectUtils.GetObjectWithTag<PvpScreen>("PvpScreen");
		}

		public static BottomPanelButtonController GetBottomButtons()
		{
			return GameObjectUtils.GetObjectWithTag<BottomPanelButtonController>("BottomPanelButtonController");
		}
	}
}
