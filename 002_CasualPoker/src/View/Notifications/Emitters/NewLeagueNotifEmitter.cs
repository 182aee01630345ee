/*
 * Schedules a notification for the moment the current league's active timer runs out, which is
 * when a new league can begin.
 */
using System;
using NorleTia.BetterNotifications;
using CasualPoker.Logic.Controllers.Leagues;

namespace CasualPoker.View.Notifications.Emitters
{
    public class NewLeagueNotifEmitter : SimpleNotifEmitter
    {
        private readonly ILeaguesController _leagues;

        public NewLeagueNotifEmitter(ILeaguesController lc)
            : base(2, Locale.GetText("ET_NOTIF_NAME"), Locale.GetText("ET_NOTIF_START_NEW_LEAGUE"))
        {
            _leagues = lc;
        }

        /// <summary> === SimpleNotifEmitter === </summary>
        protected override bool TryGetActualNotifTime(out DateTime when)
        {
            // MinValue is only a placeholder for the out value; whenever false is returned, the
            // time is not used.
            when = DateTime.MinValue;

            if (_leagues.leagueUserInfo == null)
            {
                return false;
            }

            var timeToEnd = _leagues.leagueUserInfo.timeToEnd;
            if (timeToEnd == null || !timeToEnd.isActive)
            {
                return false;
            }

            // Adds the remaining seconds to the local time now; there is no lower limit, so a
            // timer near zero schedules almost at once.
            when = DateTime.Now.AddSeconds(timeToEnd.GetTimeToFinish());
            return true;
        }
    }
}
