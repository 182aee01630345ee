/*
 * Keeps the list of notification emitters registered with one NotifController and rebuilds it each
 * time MainController finishes requesting game data. On every rebuild the old emitters are
 * unregistered and the five league, reward and hero emitters are created again from current user
 * and game data. A restart unregisters all of them, including any added by hand, and leaves none
 * until the next game data arrives. The session id reaches the controller through the project
 * params object it was built with.
 */
using System.Collections.Generic;
using NorleTia.BetterNotifications;
using CasualPoker.Logic.Controllers;
using CasualPoker.View.Notifications.Emitters;
using Logic;

namespace CasualPoker.View.Notifications
{
    public class NotifEmittersHolder : IRestartListener, ISessionHolder
    {
        private readonly MainController _mc;
        private readonly NotifController _notifController;
        private readonly List<IBaseNotificationEmitter> _emitters;
        private readonly NotifProjectParams _notifProjectParams;

        public NotifEmittersHolder(MainController mc)
        {
            _mc = mc;
            // Subscribing in the constructor means emitters exist only after the first game data
            // completes.
            _mc.RequestGameDataCompleteEvent += OnRequestGameDataComplete;

            _emitters = new List<IBaseNotificationEmitter>();
            _notifProjectParams = new NotifProjectParams();
            _notifController = new NotifController(_notifProjectParams);
            // Registering as a session holder lets MainController pass session ids to
            // SetSessionId.
            _mc.AddSessionHolder(this);
        }

        /// <summary> === IRestartListener === </summary>
        public void Restart()
        {
            ClearAllEmitters();
        }

        public void AddAndRegisterEmitter(IBaseNotificationEmitter e)
        {
            // Emitters added by hand stay in the list, so the next restart or game data rebuild
            // also unregisters and drops them.
            _emitters.Add(e);
            _notifController.RegisterEmitter(e);
        }

        public void RemoveAndUnregisterEmitter(IBaseNotificationEmitter e)
        {
            _emitters.Remove(e);
            _notifController.UnregisterEmitter(e);
        }

        private void OnRequestGameDataComplete()
        {
            // Clearing first stops a second data load from registering duplicate emitters.
            ClearAllEmitters();
            CreateEmmiters();
        }

        private void CreateEmmiters()
        {
            _emitters.Add(new NewLeagueNotifEmitter(_mc.userController.leagues));
            _emitters.Add(new LeagueLongIdleNotifEmitter(_mc.userController.leagues, _mc.gameDataController));
            _emitters.Add(new LeagueFinishingNotifEmitter(_mc.userController.leagues));
            _emitters.Add(new RewardSequenceNotifEmitter(_mc.userController.rewardSequence));
            _emitters.Add(new HeroExpBattleNotifEmitter(_mc.gameDataController.settings));

            // The list was just emptied by ClearAllEmitters, so this loop registers only the five
            // new emitters.
            foreach (var emitter in _emitters)
            {
                _notifController.RegisterEmitter(emitter);
            }
        }

        private void ClearAllEmitters()
        {
            foreach (var e in _emitters)
            {
                _notifController.UnregisterEmitter(e);
            }
            _emitters.Clear();
        }

        public void SetSessionId(string sid)
        {
            // Stored in the params object shared with the NotifController at construction.
            _notifProjectParams.SetSessionId(sid);
        }
    }
}
