/*
 * Scene entry point that keeps the screen awake, hides the view and passes a server address plus
 * asset bundle settings to MainViewController.Init. Auto selection goes through ServerUrl. If it
 * is already initialized, Init runs at once. If a lookup is in progress, the method just returns.
 * Otherwise it subscribes to OnInitComplete and starts the lookup.
 */
using NorleTia.AssetsManager;
using CasualPoker.Network;
using UnityEngine;

namespace CasualPoker.View.SceneViews.ServerSelection
{
	public class ServerSelectionSceneLogic : MonoBehaviour
	{
		[SerializeField] protected GameObject
			allView;
		[SerializeField] protected GameObject
			clearConfirmView;
		[SerializeField] protected AssetBundleManagerSettings _assetBundleSettings;

		private MainViewController _controller;

		private void Awake()
		{
			SetDontSleep();

			_controller = MainViewController.instance;
			allView.SetActive(false);

			OnAutoSelection();
		}

		/// <summary>
		/// Removing the handler means a lookup that finishes after the scene is gone does not call
		/// into a destroyed object.
		/// </summary>
		private void OnDestroy()
		{
			ServerUrl.OnInitComplete -= OnServerUrlReady;
		}

		public void OnTestServerSelected()
		{
		}

		public void OnReleaseServerSelected()
		{
			_controller.Init("wss://game-server.example/ws-game-api", _assetBundleSettings);
		}

		public void OnAutoSelection()
		{
			if(ServerUrl.isInitialized)
			{
				OnServerUrlReady();
				return;
			}
			if (ServerUrl.inProgress)
				return;
			ServerUrl.OnInitComplete += OnServerUrlReady;
			ServerUrl.InitServerURL();
		}

		public void OnClickClearUserData()
		{
		}

		private void OnServerUrlReady()
		{
			// Unsubscribing first means one completion runs Init only once. Removing a handler
			// that was never added, as on the direct call from OnAutoSelection, does nothing.
			ServerUrl.OnInitComplete -= OnServerUrlReady;
			_controller.Init(ServerUrl.serverURL, _assetBundleSettings);
		}

		private void SetDontSleep()
		{
			if (Screen.sleepTimeout != SleepTimeout.NeverSleep)
				Screen.sleepTimeout = SleepTimeout.NeverSleep;
		}
	}
}
