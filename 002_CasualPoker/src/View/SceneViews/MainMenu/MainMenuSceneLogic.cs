/*
 * Sets up the main menu scene on Start from the main logic controller. This covers screen
 * filtering for the scroll, the experience fly animation aimed at the RewardSequence button, the
 * hero experience animation, blocking of auto-shown windows and the Bank button decor. OnDestroy
 * clears the decor and disposes the window guard.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.View.GameScroll;
using CasualPoker.View.Permanent;
using CasualPoker.View.Pvp;
using CasualPoker.View.SceneViews.MainMenu.BottomPanelDecor;
using CasualPoker.View.SceneViews.MainMenu.ExpAnimation;
using UnityEngine;

namespace CasualPoker.View.SceneViews.MainMenu
{
	public class MainMenuSceneLogic : MonoBehaviour
	{
		[SerializeField]
		protected ScrollScreenController _scrollScreenController;

		[SerializeField]
		protected ExpAnimHeroController _expAnimHeroController;

		[SerializeField]
		protected ExpAnimController _expAnimController;

		[SerializeField]
		protected BottomPanelDecorController _bottomDecorController;

		private MainMenuWindowsGuard _windowsGuard;

		private void Start()
		{
			MainController mainLogicController = Singleton<MainViewController>.instance.mainLogicController;
			MainMenuScreensShowFilter screenFilter = new MainMenuScreensShowFilter(mainLogicController);
			_scrollScreenController.Init(screenFilter);
			BottomPanelButtonController bottomButtons = MainMenuUtils.GetBottomButtons();
			// Init sets the static instance that the hero animation calls later, so it runs before
			// the hero animation starts.
			_expAnimController.Init(ResourceSingletonBehaviour<PermanentViewManager>.instance.hintManager, bottomButtons.GetButton("RewardSequence").transform);
			_expAnimHeroController.InitAndTryRunAnimation(MainMenuUtils.GetPvpScreen().heroChoosePanel, mainLogicController.userController.user, GameDataHelper.GetHeroExpBonus(mainLogicController.gameDataController, mainLogicController.userController));
			_windowsGuard = new MainMenuWindowsGuard(bottomButtons);
			_bottomDecorController.Init(mainLogicController, bottomButtons);
		}

		private void OnDestroy()
		{
			_bottomDecorController.Clear();
			// The guard is still null if Start never ran, so it is checked before disposal.
			if (_windowsGuard != null)
			{
				_windowsGuard.Dispose();
				_windowsGuard = null;
			}
		}
	}
}
