/*
 * Base for scene loaders. StartLoad raises OnBeforeSceneUnload and switches at once to an instant
 * scene, which is the empty scene unless a subclass overrides it. It then wraps a queue of a
 * resource-unload step and the subclass's loader, weighted 0.1 and 0.9 of total progress.
 */
using System;
using System.Collections.Generic;
using NorleTia.Loading;

using UnityEngine.SceneManagement;

namespace CasualPoker.View.GameLoading
{
	public abstract class GameLoader : WrapperLoader
	{
		private const float WEIGHT_UNLOAD = .1f;
		private const float WEIGHT_MAIN = .9f;

		public static event Action OnBeforeSceneUnload;

		private const string EMPTY_SCENE_NAME = "EmptyScene";

		protected GameLoader() : base(false)
		{
		}

		public ILoader nextLoader { get; private set; }

		public override void StartLoad()
		{
			OnBeforeSceneUnload.Fire();

			SceneManager.LoadScene(GetInstantSceneName());

			ILoader unload = new ResourceUnloadProcess();
			var loader = GetLoaderToWrap();
			var queue = new QueueLoadContainer(new[] {unload, loader}, new List<float> {WEIGHT_UNLOAD, WEIGHT_MAIN});

			SetLoader(queue);
			base.StartLoad();
		}

		protected virtual string GetInstantSceneName()
		{
			return EMPTY_SCENE_NAME;
		}

		protected abstract ILoader GetLoaderToWrap();

		/// <summary>
		/// Stores the value read through nextLoader; GameStartLoader hands this method to
		/// AfterBundleInitLoader as its callback.
		/// </summary>
		protected void SetNextLoader(ILoader gl)
		{
			nextLoader = gl;
		}
	}
}
