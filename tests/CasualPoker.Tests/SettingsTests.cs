/*
 * Tests settings that pass through the server or the data folder. It covers locale settings read
 * from a Resources file named by an environment variable, a language change applied only after the
 * server confirms it, options sent only on change, a push token sent once a dispatcher is set, and
 * the rate-us event.
 */
using System;
using System.IO;
using System.Linq;
using CasualPoker.Logic.Controllers.Localization;
using CasualPoker.Logic.Controllers.Money;
using CasualPoker.Logic.Controllers.UserLogic;
using CasualPoker.View.Notifications;
using CasualPoker.View.Windows.RateUs;
using CasualPoker.Model;
using NorleTia.Notifications;
using UnityEngine;
using Xunit;

namespace CasualPoker.Tests
{
    public class SettingsTests : EngineScope
    {
        private readonly TestServer _server = new TestServer();
        private readonly UserController _users;
        /// <summary>
        /// Kept so Dispose can restore the variable after UseLocaleSettings points it at this
        /// test's folder.
        /// </summary>
        private readonly string _oldResources = Environment.GetEnvironmentVariable(Resources.PATH_ENV);

        public SettingsTests()
        {
            _users = new UserController(_server.session, new MoneyPredictionController(_server, null));
            _server.Receive("client.user.profile", ClanTests.Profile(1, 0));
        }

        public override void Dispose()
        {
            Environment.SetEnvironmentVariable(Resources.PATH_ENV, _oldResources);
            // Locale is switched through a static call, so without this the language chosen here
            // would stay for the next test.
            Locale.SwitchLocale("en");
            base.Dispose();
        }

        private void UseLocales(params string[] codes)
        {
            // For en and ru this gives {"code":"en","texts":[]},{"code":"ru","texts":[]}, and the
            // first code becomes the default locale.
            string list = string.Join(",", codes.Select(c => "{\"code\":\"" + c + "\",\"texts\":[]}"));
            UseLocaleSettings("NorleTia.Text.LocaleProviderResource", "{\"defaultLocale\":\"" + codes[0] + "\",\"languageCodes\":[" + list + "]}");
        }

        private void UseLocaleSettings(string type, string fields)
        {
            string folder = Path.Combine(dataPath, "Resources");
            Directory.CreateDirectory(folder);
            // The file holds a type name and its fields. A file of another type is refused with a
            // "wrong format" error, as the first test checks.
            File.WriteAllText(Path.Combine(folder, "LocaleSettings.asset.json"), "{\"type\":\"" + type + "\",\"fields\":" + fields + "}");
            Environment.SetEnvironmentVariable(Resources.PATH_ENV, folder);
        }

        [Fact]
        public void LocaleSettingsOfAnotherKindAreReportedAsWrongFormat()
        {
            UseLocaleSettings("CasualPoker.Audio.AudioCustomSettings", "{}");
            var e = Assert.Throws<Exception>(() => new LocalizationController());
            Assert.Contains("wrong format", e.Message);
        }

        [Fact]
        public void LanguageChangesWhenTheServerConfirmsItAndIsKeptForTheNextStart()
        {
            UseLocales("en", "ru");
            var localization = new LocalizationController();
            localization.SetController(_users);
            int changes = 0;
            localization.OnLocaleChanged += () => changes++;

            localization.ChangeLocale("ru");
            Assert.Equal("ru", (string)_server.LastData("user.setSettings")["lang"]);
            // Sending the change doesn't switch the locale yet; the switch waits for the server.
            Assert.Equal("en", localization.currentLocaleId);

            // The profile with lang ru is the server's confirmation, so the locale changes once
            // and OnLocaleChanged fires once.
            _server.Receive("client.user.profile", ClanTests.Profile(1, 0).Replace("'lang':'en'", "'lang':'ru'"));
            Assert.Equal(1, changes);
            Assert.Equal("ru", localization.currentLocaleId);
            // A new controller starts in ru, so the choice outlives the controller that made it.
            Assert.Equal("ru", new LocalizationController().currentLocaleId);
        }

        [Fact]
        public void OptionIsSentOnlyWhenItsValueChanges()
        {
            _users.options.GetAllOptions();
            Assert.Contains("user.option.getAll", _server.sentCommands);
            _server.Receive("client.user.option.getAll", "{'list':[{'key':'sound','value':'1'}]}");
            Assert.Equal("1", _users.options.GetValue("sound"));

            // Setting the value the option already has sends nothing; only the change to 0 sends
            // user.option.set.
            _users.options.SetValue("sound", "1");
            Assert.DoesNotContain("user.option.set", _server.sentCommands);
            _users.options.SetValue("sound", "0");
            var set = _server.LastData("user.option.set");
            Assert.Equal("sound", (string)set["key"]);
            Assert.Equal("0", (string)set["value"]);
        }

        [Fact]
        public void PushTokenKnownBeforeLoginIsSentOnceTheDispatcherComes()
        {
            // A fresh token on each run, so the check can't pass on a token left from an earlier
            // test.
            string token = "push-" + Guid.NewGuid().ToString("N");
            NotificationToken.SetToken(token);
            var sender = new NotificationTokenSender();
            Assert.DoesNotContain("user.setDevicePush", _server.sentCommands);

            sender.SetDispatcher(_server.session);
            Assert.Equal(token, (string)_server.LastData("user.setDevicePush")["device_notify"]);
            // The device id goes with the token and must not be empty.
            Assert.False(string.IsNullOrEmpty((string)_server.LastData("user.setDevicePush")["device_id"]));
        }

        /// <summary>
        /// An event with timeRemain 0 is ready now; one with 60 seconds left is not ready yet.
        /// </summary>
        [Theory]
        [InlineData(0, true)]
        [InlineData(60, false)]
        public void RateUsEventIsReadyWhenItsTimeHasComeAndTheAnswerIsSent(int timeRemain, bool ready)
        {
            var rateUs = new RateUsEventController(_server.session);
            _users.eventController.RegisterBasicListener(rateUs);
            _server.Receive("client.user.events", "{'listType':'all','events':{'rateus':[{'id':4,'needConfirm':false,'params':{},'timeRemain':" + timeRemain + "}]}}");
            Assert.Equal(ready, rateUs.TryGetEvent().isReady);

            // Answering late sends user.setRateUs and removes the event, so TryGetEvent then gives
            // null.
            rateUs.ShowWindowResult(ERateUsResult.late);
            Assert.Contains("user.setRateUs", _server.sentCommands);
            Assert.Null(rateUs.TryGetEvent());
        }
    }
}
