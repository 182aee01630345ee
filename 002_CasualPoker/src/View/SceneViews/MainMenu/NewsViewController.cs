/*
 * Asks the main view controller's news view to request news when the scene starts.
 */
using UnityEngine;

namespace CasualPoker.View.SceneViews.MainMenu
{
	public class NewsViewController : MonoBehaviour
	{
		private void Start()
		{
			Singleton<MainViewController>.instance.newsView.CheckNews();
		}
	}
}
