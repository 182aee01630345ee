/*
 * Schedules a notification at the settings' daily time, moved forward by whole days until that
 * time is no longer in the past.
 */
using System;
using NorleTia.BetterNotifications;
using CasualPoker.Model;
using Utils;

namespace CasualPoker.View.Notifications.Emitters
{
    public class HeroExpBattleNotifEmitter : SimpleNotifEmitter
    {
        private readonly SettingsData _settings;

        public HeroExpBattleNotifEmitter(SettingsData sd)
            : base(6, Locale.GetText("ET_NOTIF_NAME"), Locale.GetText("ET_NOTIF_HERO_BATTLE"))
        {
            _settings = sd;
        }

        protected override bool TryGetActualNotifTime(out DateTime when)
        {
            var now = DateTime.Now;
            var remote = _settings.dayNextTime;
            // Example: dayNextTime is yesterday at 20:00 and it is now 10:00, so one step gives
            // today at 20:00. A time equal to now is kept, and the method always returns true.
            while (remote < now)
            {
                remote = remote.AddDays(1);
            }

            when = remote;
            return true;
        }
    }
}
