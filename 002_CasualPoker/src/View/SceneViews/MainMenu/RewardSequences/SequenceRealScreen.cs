/*
 * Spawns the sequence screen prefab as a child in Start and initializes it with the game data, the
 * user and the user's reward sequence, all taken from the main view controller singleton.
 */
using CasualPoker.Model.RewardSequences;
using UnityEngine;

namespace CasualPoker.View.SceneViews.MainMenu.RewardSequences
{
	public class SequenceRealScreen : MonoBehaviour
	{
		[SerializeField] protected SequenceScreen _screenPrefab;
		
		private void Start()
		{
			SequenceScreen screen = GameObjectUtils.AddChildSimple(transform, _screenPrefab, true, false);
			var mainController = Singleton<MainViewController>.instance.mainLogicController;
			screen.Init(
				mainController.gameDataController
				, mainController.userController.user
				, mainController.userController.rewardSequence);
		}
	}
}
