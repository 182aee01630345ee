/*
 * Schedules a notification FINISHING_HOURS before the current league ends; it declines when no
 * league info exists, the end timer is missing or inactive, or fewer than four hours remain.
 */
using System;
using NorleTia.BetterNotifications;
using CasualPoker.Logic.Controllers.Leagues;

namespace CasualPoker.View.Notifications.Emitters
{
    public class LeagueFinishingNotifEmitter : SimpleNotifEmitter
    {
        private const int FINISHING_HOURS = 4;
        private readonly ILeaguesController _leagues;

        public LeagueFinishingNotifEmitter(ILeaguesController lc)
            : base(FINISHING_HOURS, Locale.GetText("ET_NOTIF_NAME"), Locale.GetText("ET_NOTIF_LEAGUE_FINISHING"))
        {
            _leagues = lc;
        }

        /// <summary> === SimpleNotifEmitter === </summary>
        protected override bool IsCanBeRescheduled()
        {
            return false;
        }

        protected override bool TryGetActualNotifTime(out DateTime when)
        {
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

            // Example: 10 hours to finish passes the check, and when becomes now plus 10 hours
            // minus 4, which is six hours from now.
            var ts = TimeSpan.FromSeconds(timeToEnd.GetTimeToFinishD());
            if (ts.TotalHours < FINISHING_HOURS)
            {
                return false;
            }

            when = DateTime.Now + ts;
            when = when.AddHours(-FINISHING_HOURS);
            return true;
        }
    }
}
