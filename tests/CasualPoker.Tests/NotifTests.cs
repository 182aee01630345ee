/*
 * Tests reminders that NotifController schedules from its emitters: a daily hero experience
 * reminder, a free capsule reminder and two league reminders. Each test checks the fire time
 * against DateTime.Now, read from the controller's scheduled list or its log line. The capsule and
 * league tests pause the app through EngineHost before reading times that changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.Money;
using CasualPoker.Logic.Controllers.UserLogic;
using CasualPoker.View.Capsules;
using CasualPoker.View.Notifications;
using CasualPoker.View.Notifications.Emitters;
using NorleTia.BetterNotifications;
using UnityEngine;
using Xunit;

namespace CasualPoker.Tests
{
    public class NotifTests : EngineScope
    {
        private readonly TestServer _server = new TestServer();
        private readonly NotifProjectParams _params = new NotifProjectParams();
        private readonly NotifController _notifs;

        public NotifTests()
        {
            _params.SetSessionId("s1");
            _notifs = new NotifController(_params);
        }

        private void Pause()
        {
            UnityEngine.EngineHost.SendApplicationPause(true);
        }

        /// <summary>
        /// With dayNextRemain 3600 the reminder is 1 hour ahead. With -3600 the test expects 23
        /// hours ahead, that is -3600 + 86400 = 82800 seconds, the next day start.
        /// </summary>
        [Theory]
        [InlineData(3600, 1)]
        [InlineData(-3600, 23)]
        public void DailyHeroExpReminderIsSetForTheNextDayStart(int dayNextRemain, int hoursAhead)
        {
            var gameData = new GameDataController();
            gameData.SetDispatcher(_server.session);
            _server.Receive("client.settings.all", ClanTests.SETTINGS.Replace("'dayNextRemain':0", "'dayNextRemain':" + dayNextRemain));

            _notifs.RegisterEmitter(new HeroExpBattleNotifEmitter(gameData.settings));
            LocalNotif notif = _notifs.scheduled.Single();
            Assert.Equal("s1", notif.sessionId);
            Assert.InRange((notif.fireTime - DateTime.Now).TotalHours, hoursAhead - 0.1, hoursAhead + 0.1);
        }

        [Fact]
        public void FreeCapsuleReminderFollowsTheNearestCapsuleTimerWhenTheAppIsPaused()
        {
            var game = new StartTests.TestGame();
            var holder = new NotifEmittersHolder(game.main);
            game.dispatcher.Receive("client.session.start", "{'sid':'s1'}");
            game.dispatcher.Receive("client.user.profile", HeroServer.Profile());
            // the menu's capsule timers (NotifsController), whose reminder the emitters holder registers
            var capsules = new CapsuleTimeController(holder, game.main.commandDispatcher);
            game.main.userController.eventController.RegisterBasicListener(capsules);
            var scheduled = new List<DateTime>();
            // The reminder time is read back from the controller's log line. The 33 characters
            // skipped are exactly the fixed prefix, so the rest must parse as a DateTime.
            Application.LogCallback listen = (text, stack, type) => { if (text.StartsWith("[NotifController] scheduled 1 at ")) scheduled.Add(DateTime.Parse(text.Substring(33))); };
            Application.logMessageReceived += listen;
            try
            {
                game.dispatcher.Receive("client.user.events", "{'listType':'all','events':{'capsuletime':[" +
                    "{'id':1,'needConfirm':false,'params':{'capsuleId':1},'timeRemain':600}," +
                    "{'id':2,'needConfirm':false,'params':{'capsuleId':1},'timeRemain':300}]}}");
                Pause();
                // Of the two timers, 600 and 300 seconds, the reminder follows the nearer one,
                // about 300 seconds ahead.
                Assert.InRange((scheduled.Single() - DateTime.Now).TotalSeconds, 295, 301);

                game.dispatcher.Receive("client.user.events", "{'listType':'all','events':{'capsuletime':[" +
                    "{'id':3,'needConfirm':false,'params':{'capsuleId':1},'timeRemain':0}]}}");
                Pause();
                // A timer with 0 seconds left gives a reminder about two minutes ahead rather than
                // at once.
                Assert.InRange((scheduled.Last() - DateTime.Now).TotalSeconds, 115, 121);
            }
            finally
            {
                Application.logMessageReceived -= listen;
                game.Dispose();
            }
        }
    
        [Fact]
        public void LeagueEndReminderMovesWithTheLeagueButTheFinishingOneKeepsItsFirstTime()
        {
            var users = new UserController(_server.session, new MoneyPredictionController(_server, null));
            // 36000 seconds is 10 hours, so one reminder falls at the league end and the other 4
            // hours earlier, at 6.
            _server.Receive("client.user.league.info", "{'idLeague':1,'timeRemain':36000,'idLeagueStarted':3}");
            _notifs.RegisterEmitter(new NewLeagueNotifEmitter(users.leagues));
            _notifs.RegisterEmitter(new LeagueFinishingNotifEmitter(users.leagues));
            Assert.Equal(new[] { 6.0, 10.0 }, HoursAhead());

            // Now 72000 seconds, 20 hours, are left. The end reminder moves to 20, while the
            // finishing one stays at 6 instead of moving to 16.
            _server.Receive("client.user.league.info", "{'idLeague':1,'timeRemain':72000,'idLeagueStarted':3}");
            Pause();
            Assert.Equal(new[] { 6.0, 20.0 }, HoursAhead());
        }

        /// <summary>
        /// Hours until each reminder, rounded to a tenth and sorted so that the order of scheduling
        /// doesn't matter.
        /// </summary>
        private double[] HoursAhead() =>
            _notifs.scheduled.Select(n => Math.Round((n.fireTime - DateTime.Now).TotalHours, 1)).OrderBy(h => h).ToArray();
}
}
