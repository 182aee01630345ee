/*
 * Picks the loader that runs after bundle initialization: a main-menu or battle scene loader,
 * chosen by the controller's current game state. The bundle manager may also return a preload
 * loader. If it does, the preload and scene loaders are passed, in that order, inside a
 * QueueLoadContainer to the setNextLoader callback. This loader itself then wraps only a
 * ManualLoadObject placeholder, which is marked done straight away. If there is no preload loader,
 * this loader wraps the scene loader directly.
 */
using System;
using NorleTia.Loading;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.States;
using CasualPoker.View.Bundles;

namespace CasualPoker.View.GameLoading
{
	public class AfterBundleInitLoader : WrapperLoader
	{
		private readonly MainController _controller;
		private readonly BundleGameManager _manager;

		private Action<ILoader> _setNextLoader;


		public AfterBundleInitLoader(MainController mc, BundleGameManager bundleManager, Action<ILoader> setNextLoader) :
			base(false)
		{
			_controller = mc;
			_manager = bundleManager;
			_setNextLoader = setNextLoader;
		}

		public override void StartLoad()
		{
			var baseWrapLoader = CreateBaseWrapLoader();
			var cacheLoader = TryGetCacheLoader();
			ManualLoadObject manual = null;
			
			if (cacheLoader != null)
			{
				SetNextLoader(cacheLoader, baseWrapLoader);
				
				manual = new ManualLoadObject();
				SetLoader(manual);
			}
			else
			{
				SetLoader(baseWrapLoader);
			}

			// SetDone is called only after base.StartLoad, so the placeholder is already set and
			// started when it completes.
			base.StartLoad();
			if (manual != null)
			{
				manual.SetDone();
			}
		}

		private void SetNextLoader(ILoader cacheLoader, ILoader baseWrapLoader)
		{
			_setNextLoader.Invoke(new QueueLoadContainer(new [] {cacheLoader,baseWrapLoader}));
		}

		private ILoader CreateBaseWrapLoader()
		{
			if (_controller.gameState == EGameState.MainMenu)
			{
				return new MainMenuLoader(_controller, _manager);
			}

			if (_controller.gameState == EGameState.BattleInProgress)
			{
				return new BattleSceneLoader(_controller, _manager);
			}

			throw new Exception("[AfterInitLoader] unexpected controller state");
		}
		
		private ILoader TryGetCacheLoader()
		{
			bool firstSession = false;
			if (firstSession)
			{
				return _manager.TryGetLoaderForFirstSession();
			}
			return _manager.TryGetLoaderForPreloadBundles();
		}
	}
}
