/*
 * On Start, creates the quest screen prefab as a child and initializes it with the hint manager,
 * quest controller and game data from the app singletons.
 */
using CasualPoker.View.Permanent;
using UnityEngine;

namespace CasualPoker.View.Quests
{
    public class QuestRealScreen : MonoBehaviour
    {
        [SerializeField] protected QuestScreen _questScreenPrefab;
        
        void Start()
        {
            var screen = GameObjectUtils.AddChildSimple(transform, _questScreenPrefab);

            var mlc = Singleton<MainViewController>.instance.mainLogicController;
            screen.Init(PermanentViewManager.instance.hintManager, mlc.userController.questController,
                mlc.gameDataController);
        }
    }
}
