/*
 * Registers the enter-name window as the main view controller's name provider while this object
 * exists, and removes the registration when the object is destroyed.
 */
using CasualPoker.View.SceneViews.Login;
using UnityEngine;

namespace CasualPoker.View.SceneViews.MainMenu
{
	public class EnterNameRegistrator : MonoBehaviour
	{
		public EnterNameWindow enterNameWindow;

		private void Awake()
		{
			Singleton<MainViewController>.instance.SetNameProvider(enterNameWindow);
		}

		private void OnDestroy()
		{
			Singleton<MainViewController>.instance.SetNameProvider(null);
		}
	}
}
