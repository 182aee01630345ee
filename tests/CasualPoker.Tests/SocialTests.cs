using System;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.Money;
using CasualPoker.Logic.Controllers.UserLogic;
using CasualPoker.Model.Social;
using CasualPoker.Social;
using NorleTia.Social;
using NorleTia.Social.VK;
using Xunit;

namespace CasualPoker.Tests
{
    public class SocialTests : EngineScope, ITokenSaver, ISocialConflictResolver
    {
        private readonly TestServer _server = new TestServer();
        private readonly UserController _users;
        private readonly SNDispatcherEvents _events;
        private readonly SNManager _manager;
        private readonly SNStandInFactory _network;
        private string _token = "old";
        private int _restarts;
        private ConflictPlayerData _conflictWith;

        public SocialTests()
        {
            _users = new UserController(_server.session, new MoneyPredictionController(_server, null));
            _server.Receive("client.user.profile", ClanTests.Profile(1, 0));
            _events = new SNDispatcherEvents(this, () => _restarts++);
            _events.SetDispatcher(_server.session);
            _manager = new SNManager("vk", _users.user, _events, this, null);
            _network = ((VKNetwork)_manager.network).standIn;
            _manager.Init();
        }

        public override void Dispose()
        {
            _manager.Dispose();
            base.Dispose();
        }

        private void Grant()
        {
            _network.grantedToken = "vk-token";
            _network.grantedUser = new SNUserData { id = "vk42", photoURL = "http://a/p.png" };
        }

        [Fact]
        public void SignInIsRefusedUnlessGranted()
        {
            Assert.Equal(SNManagerStates.Initialized, _manager.state);
            _manager.Login();
            Assert.Equal(SNManagerStates.Initialized, _manager.state);
            Assert.DoesNotContain("user.login.bySocial", _server.sentCommands);
        }

        [Fact]
        public void GrantedSignInLogsInOnTheServerAndRestartsWithTheNewToken()
        {
            Grant();
            _manager.Login();
            var login = _server.LastData("user.login.bySocial");
            Assert.Equal("vk", (string)login["net"]);
            Assert.Equal("vk42", (string)login["id"]);
            Assert.Equal("vk-token", (string)login["token"]);
            Assert.Equal(SNManagerStates.Authorizing, _manager.state);

            _server.Receive("client.social.fail", "{'net':'fb'}");
            Assert.Equal(SNManagerStates.Authorizing, _manager.state);
            _server.Receive("client.social.success", "{'net':'vk','token':'new'}");
            Assert.Equal(SNManagerStates.Authorized, _manager.state);
            Assert.Equal("new", _token);
            Assert.Equal(1, _restarts);
        }

        private static string Side(int id, string name) =>
            "{'user':{'id':" + id + ",'name':'" + name + "','exp':5,'moneySoft':7},'heroes':[{'heroId':1,'abilitiesOpenedCounter':2}]}";

        [Fact]
        public void ConflictIsResolvedByLoggingInAgainWithTheChosenProfile()
        {
            Grant();
            _manager.Login();
            _server.Receive("client.social.conflict", "{'net':'vk','current':" + Side(1, "me") + ",'another':" + Side(9, "old") + "}");
            Assert.Equal(SNManagerStates.ConflictResolving, _manager.state);
            Assert.Equal(9, _conflictWith.id);
            Assert.Equal(7, _conflictWith.moneySoft);

            Assert.Equal(9, (int)_server.LastData("user.login.bySocial")["id_user"]);
        }

        [Fact]
        public void FailedServerLoginSignsOutOfTheNetwork()
        {
            Grant();
            _manager.Login();
            _server.Receive("client.social.fail", "{'net':'vk'}");
            Assert.Equal(SNManagerStates.Initialized, _manager.state);
            Assert.False(_manager.network.isSessionValid);
        }

        bool ITokenSaver.hasToken => _token != null;
        string ITokenSaver.savedUserToken => _token;
        void ITokenSaver.SaveToken(string token) { _token = token; }
        void ITokenSaver.ClearToken() { _token = null; }

        void ISocialConflictResolver.Resolve(ConflictPlayerData current, ConflictPlayerData another, IGameDataController gameData, Action<int> onComplete)
        {
            _conflictWith = another;
            onComplete(another.id);
        }
    }
}
