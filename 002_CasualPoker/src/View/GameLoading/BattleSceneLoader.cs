/*
 * Builds the battle-scene load sequence. It waits until the controller reaches BattleInProgress,
 * loads the battle scene by name, then waits on scene bundles. These three steps go in that order
 * into one QueueLoadContainer, which GameLoader wraps under its own unload step.
 */
using NorleTia.Loading;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.States;
using CasualPoker.View.Bundles;
using CasualPoker.View.GameLoading.Scene;

namespace CasualPoker.View.GameLoading
{
	public class BattleSceneLoader : GameLoader
	{
		private const string BATTLE_SCENE_NAME = "2 - BattleScene";
		private readonly ILoader _allLoader;

		public BattleSceneLoader(MainController mc, BundleGameManager bm)
		{
			var loaders = new ILoader[]
			{
				new WaitForControllerState(mc,EGameState.BattleInProgress),
				new SceneLoader(BATTLE_SCENE_NAME),
				new SceneBundleWaitLoader()
			};
			_allLoader = new QueueLoadContainer(loaders);
		}

		protected override ILoader GetLoaderToWrap()
		{
			return _allLoader;
		}

		private static string GetRivalHeroBundleName(MainController mc)
		{
			return ViewConstants.GetBattleBundleNameForHero(mc.battleController.rival.heroId);
		}
	}
}
