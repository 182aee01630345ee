/*
 * Tests that opening another player's profile window asks the server once and then reads the
 * stored profile. The constructor joins users, profiles, clan events and game data to one test
 * server and feeds them settings and the own profile before ProfileParams is built from them.
 * PLAYER is the server's answer for user 2.
 */
using System.Linq;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.Clans;
using CasualPoker.Logic.Controllers.Money;
using CasualPoker.Logic.Controllers.UserLogic;
using CasualPoker.Model;
using CasualPoker.Model.Clans;
using CasualPoker.View.Clans.Roles;
using CasualPoker.View.Windows.PlayerProfile;
using Xunit;

namespace CasualPoker.Tests
{
    public class ProfileTests : EngineScope
    {
        private readonly TestServer _server = new TestServer();
        private readonly UserController _users;
        private readonly UserProfiles _profiles;
        private readonly ClanEvents _clan;
        private readonly GameDataController _gameData = new GameDataController();
        private readonly ProfileParams _params;

        public ProfileTests()
        {
            _users = new UserController(_server.session, new MoneyPredictionController(_server, null));
            _profiles = new UserProfiles(_server.session);
            _clan = new ClanEvents(_users, _profiles, _server.session);
            _gameData.SetDispatcher(_server.session);
            _server.Receive("client.settings.all", ClanTests.SETTINGS);
            _server.Receive("client.user.profile", ClanTests.Profile(1, 7));
            _params = new ProfileParams(_users.user, _server.session, _profiles, _clan.profiles, _gameData, _server);
        }

        /// <summary>
        /// User 2 is in clan 7 as a Member with tag #AC and has won 4 of 10 battles.
        /// </summary>
        private const string PLAYER =
            "{'user':{'id':2,'name':'bob','battlesTotal':10,'battlesWon':4,'clan':{'id':7,'title':'Aces','icon':3,'role':'Member','tag':'#AC'}}," +
            "'hero':{'id':1,'abilitiesOpened':2,'abilitiesTotal':4},'league':{'id':1,'place':3,'points':50},'battleDeck':['peek']}";

        [Fact]
        public void PlayerProfileIsRequestedOnceAndThenServedFromTheCache()
        {
            PlayerProfileWindowInfo.ShowPlayer(2, _params);
            Assert.Equal(2, (int)_server.LastData("users.profile")["id"]);
            _server.Receive("client.users.profile", PLAYER);

            ProfileScreenData bob = _profiles.TryGetProfile(2);
            Assert.Equal("bob", bob.playerData.name);
            Assert.Equal(4, bob.battlesWon);
            Assert.Equal(ClanRole.Member, bob.playerData.clan.role);
            // The tag is shown without its leading #.
            Assert.Equal("AC", ClanInfo.GetTagViewStr(bob.playerData.clan.tag));
            // With the own profile fed as ClanTests.Profile(1, 7) and bob in clan 7,
            // CreateIfNeeded returns a controller here.
            Assert.NotNull(ClanRoleProfileController.CreateIfNeeded(_params, bob.playerData));

            PlayerProfileWindowInfo.ShowPlayer(2, _params);
            // The second ShowPlayer finds bob in the profile cache, so users.profile is still sent
            // only once.
            Assert.Equal(1, _server.sentCommands.Count(c => c == "users.profile"));
        }
    }
}
