/*
 * Keeps the current user's clan chest moving between states by watching clan profile updates and a
 * delayed timer. When the user's clan profile arrives, CheckState reads the cached ClanInfo. While
 * the chest timer runs, it schedules a tick for when that timer ends. Once the timer has ended, it
 * sends a start or finish command to the server. A short send lock stops repeat commands while a
 * reply is pending, ticks reenter the same check, and Dispose drops the profile subscription and
 * any pending tick.
 */
using CasualPoker.Dto.Request;
using CasualPoker.Logic.Controllers.UserLogic;
using CasualPoker.Model;
using CasualPoker.Model.Clans;

namespace CasualPoker.Logic.Controllers.Clans {
    public class ClanChestStateGuard : System.IDisposable {
        private const int SEND_COMMAND_LOCK_TIME = 5;

        private readonly ICommandDispatcher _dispatcher;
        private readonly UserController _userController;
        private readonly IClanProfiles _clanProfiles;
        private Utils.TimeMark _sendCommandLock;

        public ClanChestStateGuard(ICommandDispatcher cd, UserController uc, IClanProfiles cp) {
            _dispatcher = cd;
            _userController = uc;
            _clanProfiles = cp;
            // After this subscription, every profile reply for any clan reaches OnGetClanProfile,
            // which keeps only the user's own clan.
            _clanProfiles.GetClanProfile += OnGetClanProfile;
            _sendCommandLock = Utils.TimeMark.empty;
        }

        public void Dispose() {
            _clanProfiles.GetClanProfile -= OnGetClanProfile;
            Singleton<Timer>.instance.Remove(OnTimerTick);
        }

        private void OnGetClanProfile(ClanInfo clanInfo) {
            if (_userController.user != null && _userController.user.clanId == clanInfo.id) {
                CheckState();
            }
        }

        private void CheckState() {
            // Any earlier scheduled tick is dropped first, so at most one delayed call from this
            // guard is pending whichever branch runs below.
            Singleton<Timer>.instance.Remove(OnTimerTick);
            if (_userController.user == null || _userController.user.clanId == 0) { return; }

            ClanInfo clanInfo = _clanProfiles.TryGetClan(_userController.user.clanId);
            if (clanInfo == null) { return; }

            if (clanInfo.chestInfo.currentTimer.isActive) {
                Singleton<Timer>.instance.AddDelayCall(OnTimerTick, clanInfo.chestInfo.currentTimer.GetTimeToFinish());
            }
            else {
                // A command went out less than SEND_COMMAND_LOCK_TIME ago, so instead of sending
                // again the check is retried when the lock expires.
                if (_sendCommandLock.isActive) {
                    UnityEngine.Debug.LogWarning("[ClanChestStateGuard] _sendCommandLock.isActive");
                    Singleton<Timer>.instance.AddDelayCall(OnTimerTick, _sendCommandLock.GetTimeToFinish());
                    return;
                }
                _sendCommandLock = new Utils.TimeMark(SEND_COMMAND_LOCK_TIME);
                // An active chest whose timer has run out is finished, and an inactive one is
                // started.
                CommandType.EServerCommand command = clanInfo.chestInfo.active ? CommandType.EServerCommand.ClanFinishChest
                                                                               : CommandType.EServerCommand.ClanStartChest;
                _dispatcher.SendCommand(new BaseRequestDto(command));
            }
        }

        private void OnTimerTick() {
            CheckState();
        }
    }
}
