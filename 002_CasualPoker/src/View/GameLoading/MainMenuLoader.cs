/*
 * Builds the main-menu load sequence: load the main menu scene by name, then wait on scene
 * bundles. Both are queued into the single loader that GameLoader wraps. Unlike the battle loader,
 * it does not wait for a game state first.
 */
using NorleTia.Loading;
using CasualPoker.Logic.Controllers;
using CasualPoker.View.Bundles;
using CasualPoker.View.GameLoading.Scene;

namespace CasualPoker.View.GameLoading
{
	public class MainMenuLoader : GameLoader
	{
		public const string MAIN_MENU_SCENE_NAME = "1 - MainMenu";

		private readonly ILoader _allLoader;

		public MainMenuLoader(MainController mc, BundleGameManager bm)
		{
			var loaders = new ILoader[]
			{
				new SceneLoader(MAIN_MENU_SCENE_NAME),
				new SceneBundleWaitLoader()
			};
			_allLoader = new QueueLoadContainer(loaders);
		}

		protected override ILoader GetLoaderToWrap()
		{
			return _allLoader;
		}
	}
}
