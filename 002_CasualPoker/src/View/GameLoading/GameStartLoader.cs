/*
 * Defines the startup load sequence shown over the game start scene. Bundle-manager init and
 * game-state progress are grouped in a ParallelLoadContainer, weighted 0.2 and 0.8. That group is
 * queued before localization loading and AfterBundleInitLoader, with weights 0.9, 0.01 and 0.1.
 * AfterBundleInitLoader reports the follow-up scene loader through SetNextLoader, which fills
 * nextLoader.
 */
using System.Collections.Generic;
using NorleTia.Loading;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.Localization;
using CasualPoker.View.Bundles;

namespace CasualPoker.View.GameLoading
{
	public class GameStartLoader : GameLoader
	{
		private const string GAME_START_SCENE_NAME = "0 - GameStart";

		private const float WEIGHT_BUNDLE_INIT = .2f;
		private const float WEIGHT_GAME_START = .8f;
		private const float WEIGHT_INIT = .9f;
		private const float WEIGHT_LOCALIZATION = .01f;
		private const float WEIGHT_AFTER_INIT = .1f;

		private readonly ILoader _allLoader;

		public GameStartLoader(MainController mc, ILocalizationController lc, BundleGameManager bundleManager)
		{
			var blLoaders = new ILoader[]{new BundleManagerInit(bundleManager.managerWrapper),new GameStartLoadProgress(mc)};
			// Localization loads from the bundle manager, so it sits after the group that
			// initializes that manager.
			var blAndOther = new ILoader[3];
			blAndOther[0] = new ParallelLoadContainer(blLoaders,new List<float>{WEIGHT_BUNDLE_INIT, WEIGHT_GAME_START});
			blAndOther[1] = new LocalizationLoader(lc, bundleManager);
			blAndOther[2] = new AfterBundleInitLoader(mc, bundleManager, SetNextLoader);
			_allLoader = new QueueLoadContainer(blAndOther, new List<float>{WEIGHT_INIT, WEIGHT_LOCALIZATION, WEIGHT_AFTER_INIT});
		}

		protected override ILoader GetLoaderToWrap()
		{
			return _allLoader;
		}

		protected override string GetInstantSceneName()
		{
			return GAME_START_SCENE_NAME;
		}
	}
}
