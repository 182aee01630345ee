/*
 * Exercises SNManager's social-network sign-in against a TestServer that records sent commands and
 * accepts pushed server messages through Receive. The constructor builds a UserController on the
 * server session, feeds it a profile and saves an "old" token. Start installs either
 * GrantingFactory or no factory as the static MockNetwork.factory, wires SNDispatcherEvents that
 * count restarts, initializes the manager and waits until it reaches Initialized. Login then gives
 * the network commands a few frames to complete. Dispose clears the static factory and disposes
 * the manager so the next test starts without them.
 */
using System;
using System.Collections.Generic;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.Money;
using CasualPoker.Logic.Controllers.UserLogic;
using CasualPoker.Social;
using CasualPoker.View.Clans.Friends;
using CasualPoker.View.SceneViews.Login;
using CasualPoker.View.Windows;
using CasualPoker.View.Windows.SocialConflict;
using NorleTia.Social;
using NorleTia.WinSystem;
using Xunit;

namespace CasualPoker.Tests
{
    public class SocialTests : EngineScope
    {
        private readonly TestServer _server = new TestServer();
        private readonly UserController _users;
        /// <summary>
        /// Holds the saved user token, which a successful social login replaces.
        /// </summary>
        private readonly PrefsGameSaver _tokens = new PrefsGameSaver("ws://127.0.0.1:1/ws-game-api");
        private SNManager _manager;
        /// <summary>
        /// Counts the calls to the restart callback given to SNDispatcherEvents.
        /// </summary>
        private int _restarts;

        public SocialTests()
        {
            _users = new UserController(_server.session, new MoneyPredictionController(_server, null));
            // The profile push fills _users.user before any manager is built from it.
            _server.Receive("client.user.profile", ClanTests.Profile(1, 0));
            _tokens.SaveToken("old");
        }

        public override void Dispose()
        {
            MockNetwork.factory = null;
            _manager?.Dispose();
            base.Dispose();
        }

        /// <summary>The manager as MainViewController makes it after the login; sign-in is granted only with the test's own factory.</summary>
        private void Start(bool granted)
        {
            // With a null factory, sign-in is refused. GrantingFactory completes the login with a
            // token.
            MockNetwork.factory = granted ? new GrantingFactory() : null;
            var events = new SNDispatcherEvents(_tokens, () => _restarts++);
            events.SetDispatcher(_server.session);
            _manager = new SNManager("vk", _users.user, events, new SimpleSocialConflictResolver(), null);
            _manager.Init();
            // Six frames give the init command time to finish before the state is checked.
            Frames(6);
            Assert.Equal(SNManagerStates.Initialized, _manager.state);
        }

        private void Login()
        {
            _manager.Login();
            // Twelve frames cover the network login and the command it sends to the server.
            Frames(12);
        }

        [Fact]
        public void ALoginWhileStillInitializingLeavesTheManagerInitializedPastTheInitTimeout()
        {
            var events = new SNDispatcherEvents(_tokens, () => _restarts++);
            events.SetDispatcher(_server.session);
            _manager = new SNManager("vk", _users.user, events, new SimpleSocialConflictResolver(), null);
            _manager.Init();
            // Login is called before Init has finished.
            _manager.Login();
            Assert.True(FramesUntil(() => _manager.state == SNManagerStates.Initialized, 5f));
            // Thirty more one-second frames run past the init timeout, and the state must still be
            // Initialized.
            Frames(30, 1f);
            Assert.Equal(SNManagerStates.Initialized, _manager.state);
        }

        [Fact]
        public void ARefusedSignInFromTheFriendsTabClosesItsWaitWindow()
        {
            Start(false);
            var wait = TestScene.Object<WaitWindow>();
            var tab = TestScene.Object<FriendsTabView>();
            tab.Init(_manager, new RatingsController(_server.session), 1);

            // The tab opens a wait window, and it must close once the refused sign-in comes back.
            tab.Login();
            Frames(2);
            Assert.True(WinManager.instance.IsWindowOpened(wait.windowType));
            Frames(12);
            Assert.Equal(SNManagerStates.Initialized, _manager.state);
            Assert.False(WinManager.instance.IsWindowOpened(wait.windowType));
            // A refused sign-in never sends the social login command to the server.
            Assert.DoesNotContain("user.login.bySocial", _server.sentCommands);
        }

        [Fact]
        public void GrantedSignInLogsInOnTheServerAndRestartsWithTheNewToken()
        {
            Start(true);
            Login();
            var login = _server.LastData("user.login.bySocial");
            // The server login carries the network name and the id from the mock user info.
            Assert.Equal("vk", (string)login["net"]);
            Assert.Equal("mock", (string)login["id"]);
            Assert.Equal(SNManagerStates.Authorizing, _manager.state);

            // A fail for a different network is ignored, and the manager keeps waiting for vk.
            _server.Receive("client.social.fail", "{'net':'fb'}");
            Assert.Equal(SNManagerStates.Authorizing, _manager.state);
            // Success for vk saves the new token and triggers exactly one restart.
            _server.Receive("client.social.success", "{'net':'vk','token':'new'}");
            Assert.Equal(SNManagerStates.Authorized, _manager.state);
            Assert.Equal("new", _tokens.savedUserToken);
            Assert.Equal(1, _restarts);
        }

        /// <summary>
        /// Builds one side of a conflict message: a user with id, name, exp 5 and moneySoft 7, plus
        /// one hero.
        /// </summary>
        private static string Side(int id, string name) =>
            "{'user':{'id':" + id + ",'name':'" + name + "','exp':5,'moneySoft':7},'heroes':[{'heroId':1,'abilitiesOpenedCounter':2}]}";

        [Fact]
        public void ConflictShowsItsWindowAndLogsInAgainWithTheChosenProfile()
        {
            var window = RecordingWindow.Register(View.Windows.EWindowType.SocialConflict);
            Start(true);
            Login();
            // The conflict payload carries the current profile (id 1) and another profile (id 9).
            _server.Receive("client.social.conflict", "{'net':'vk','current':" + Side(1, "me") + ",'another':" + Side(9, "old") + "}");
            Assert.Equal(SNManagerStates.ConflictResolving, _manager.state);
            // The conflict window receives its info object, which shows the other profile's id and
            // soft money.
            var shown = (SocialConflictWindowInfo)window.info;
            Assert.Equal(9, shown.another.id);
            Assert.Equal(7, shown.another.moneySoft);

            // Choosing a profile sends the social login again, now with that profile's id as
            // id_user.
            shown.OnProfileSelected(9);
            Assert.Equal(9, (int)_server.LastData("user.login.bySocial")["id_user"]);
        }

        [Fact]
        public void FailedServerLoginSignsOutOfTheNetwork()
        {
            Start(true);
            Login();
            // A fail for the active network drops the manager back to Initialized.
            _server.Receive("client.social.fail", "{'net':'vk'}");
            Assert.Equal(SNManagerStates.Initialized, _manager.state);
        }

        /// <summary>The mock network's commands, with sign-in granted.</summary>
        private sealed class GrantingFactory : ISNBaseFactory
        {
            private readonly MockFactory _mock = new MockFactory();

            /// <summary>
            /// GetLogin completes with a fixed token so that sign-in succeeds. Every other command
            /// is delegated to MockFactory.
            /// </summary>
            public SNBaseCommand GetLogin(Action<string> onComplete, string[] neededPermissions) =>
                new MockCommand("GetLogin", () => onComplete("vk-token"));

            public SNBaseCommand GetInit(Action<bool> onComplete, string[] neededPermissions) => _mock.GetInit(onComplete, neededPermissions);
            public SNBaseCommand GetLogout(Action onComplete) => _mock.GetLogout(onComplete);
            public SNBaseCommand GetUserInfo(Action<SNUserData> onComplete) => _mock.GetUserInfo(onComplete);
            public SNBaseCommand GetFriendsData(Action<IList<SNFriendData>> onComplete) => _mock.GetFriendsData(onComplete);
            public SNBaseCommand GetFriendsToInvite(Action<IList<SNInviteFriend>> onComplete) => _mock.GetFriendsToInvite(onComplete);
            public SNBaseCommand GetInvite(SNInviteParams inviteParams, Action<IList<string>> onInvited) => _mock.GetInvite(inviteParams, onInvited);
        }
    }
}
