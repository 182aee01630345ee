/*
 * Decides whether a tutor step should be skipped, given a skip-logic name from scenario data; the
 * only recognised name is "heroExpAnim", and any other name, null or empty gives false.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.UserLogic;
using CasualPoker.View.SceneViews.MainMenu.ExpAnimation;
using UnityEngine;

namespace CasualPoker.Logic.Tutor.Scenario.Commands {

public static class TSkipCommandLogic {

	//--
	// IsNeedToSkip
	public static bool IsNeedToSkip (MainController mc, string skipLogic) {
		if ( string.IsNullOrEmpty (skipLogic) )
			return false;

		bool f = false;
		switch ( skipLogic ) {
			case "heroExpAnim": f = IsNeedToSkipHeroExpAnim (mc); break;
		}
		return f;
	}


	//--
	// IsNeedToSkipHeroExpAnim
	static bool IsNeedToSkipHeroExpAnim (MainController mc) {
		// Skips only when nothing about hero experience is pending: no animation due for the
		// current bonus, none running in ExpAnimController, and the hero controller either absent
		// or idle. Any one of these failing returns false.
		int heroExpBonus = GameDataHelper.GetHeroExpBonus (mc.gameDataController, mc.userController);
		bool animNeeded = ExpAnimDataAnalyzer.HasAnimation (mc.userController.user, heroExpBonus);
		if ( animNeeded )
			return false;

		bool isAnimationVisible = ExpAnimController.hasActiveAnimations;
		if ( isAnimationVisible )
			return false;

		ExpAnimHeroController ec = TCommandsUtils.GetExpAnimHeroController();
		bool isHeroAnimationVisible = (ec != null && ec.hasActiveAnimation);
		if ( isHeroAnimationVisible )
			return false;

		return true;
	}
}

}
