/*
 * Schedules a notification IDLE_HOURS from now, but only for leagues that last at least seven
 * whole days, and puts the league's title into the notification context.
 */
using System;
using NorleTia.BetterNotifications;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.Leagues;

namespace CasualPoker.View.Notifications.Emitters
{
    public class LeagueLongIdleNotifEmitter : SimpleNotifEmitter
    {
        private const int IDLE_HOURS = 18;
        private const int MIN_LEAGUE_DURATION_IN_DAYS = 7;
        private readonly ILeaguesController _leagues;
        private readonly IGameDataController _gameData;

        public LeagueLongIdleNotifEmitter(ILeaguesController lc, IGameDataController gd)
            : base(3, Locale.GetText("ET_NOTIF_NAME"), Locale.GetText("ET_NOTIF_LEAGUE_LONG_IDLE"))
        {
            _leagues = lc;
            _gameData = gd;
        }


        /// <summary> === SimpleNotifEmitter === </summary>
        protected override bool TryGetActualNotifTime(out DateTime when)
        {
            when = DateTime.MinValue;

            if (_leagues.leagueUserInfo == null)
            {
                return false;
            }

            // The league is looked up in game data by the id in the user's league info.
            var league = GameDataHelper.GetLeague(_gameData, _leagues.leagueUserInfo.league);
            var duration = TimeSpan.FromSeconds(league.duration);
            // TimeSpan.Days counts whole days only: 604800 seconds gives 7 and passes, while 6.9
            // days gives 6 and is rejected.
            if (duration.Days < MIN_LEAGUE_DURATION_IN_DAYS)
            {
                return false;
            }

            // The title is set on the inherited notification before the time is returned, so the
            // text matches the league that was checked.
            _notif.UpdateContext("league_title", league.title);
            when = DateTime.Now.AddHours(IDLE_HOURS);
            return true;
        }
    }
}
