/*
 * On Start, collects services from the main view controller's logic controller into profile and
 * chat parameter objects. It then creates the clan screen from its prefab as a child of this
 * object. Finally it initialises the screen with those parameters plus the money, social network
 * and ratings controllers.
 */
using CasualPoker.View.Clans.ClanChat;
using CasualPoker.View.Windows.PlayerProfile;
using UnityEngine;

namespace CasualPoker.View.Clans
{
    public class ClanRealScreen : MonoBehaviour
    {
        [SerializeField] protected ClanScreen _clanScreenPrefab;

        private void Start()
        {
            var mc = Singleton<MainViewController>.instance.mainLogicController;

            var profileParams = new ProfileParams(mc.userController.user, mc.commandDispatcher, mc.userProfiles, mc.clanProfiles, mc.gameDataController, mc.errorHandler);
            var chatParams = new ClanChatParams
            {
                allEventsManager = Singleton<MainViewController>.instance.allEventsManager,
                clanEvents = mc.clanEvents,
                clanProfiles = mc.clanProfiles,
                dispatcher = mc.commandDispatcher,
                eventController = mc.userController.eventController,
                gameData = mc.gameDataController,
                user = mc.userController.user,
            };

            var cs = GameObjectUtils.AddChildSimple(transform, _clanScreenPrefab, true, false);
            cs.Init(profileParams, chatParams, mc.userController.moneyController, Singleton<MainViewController>.instance.snManager, mc.ratingsController);
        }
    }
}
