/*
 * Tests of the clan logic, driven through a TestServer that receives pushed server messages and
 * records what the client sends back. The string helpers build those messages in the single-quoted
 * wire format: a user profile, a clan with its chest and members, and a clan event. The fixture
 * puts a UserController and a ClanEvents on the same session, so every Receive reaches both. Order
 * matters in every test: a user profile carrying a clan id is what starts the clan requests, and
 * settings must arrive before anything that reads role permissions.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.Clans;
using CasualPoker.Logic.Controllers.Money;
using CasualPoker.Logic.Controllers.UserLogic;
using CasualPoker.Model;
using CasualPoker.Model.Clans;
using CasualPoker.View.Clans.ClanCapsule;
using CasualPoker.View.Clans.ClanIcons;
using CasualPoker.View.Clans.Options;
using CasualPoker.View.Clans.Profile;
using CasualPoker.View.Clans.Roles;
using CasualPoker.View.Common;
using CasualPoker.View.SceneViews.MainMenu;
using CasualPoker.View.Windows.PlayerProfile;
using CasualPoker.Model.Clans.Events;
using UnityEngine;
using Xunit;

namespace CasualPoker.Tests
{
    /// <summary>
    /// xUnit builds a fresh instance for each test, so the server's sent log and the clan state
    /// always start empty.
    /// </summary>
    public class ClanTests : EngineScope
    {
        private readonly TestServer _server = new TestServer();
        private readonly UserController _users;
        private readonly ClanEvents _clan;

        public ClanTests()
        {
            // ClanEvents takes this user controller and a UserProfiles on the same session, so one
            // pushed user profile reaches the user, the clan events and the clan profiles
            // together.
            _users = new UserController(_server.session, new MoneyPredictionController(_server, null));
            _clan = new ClanEvents(_users, new UserProfiles(_server.session), _server.session);
        }

        /// <summary>
        /// Only the user id and clan id vary. A clanId of 0 means the user has no clan:
        /// LeavingTheClanDropsItsFeedAndAsksForNothing uses it to leave. Profile(1, 7) gives user 1
        /// in clan 7.
        /// </summary>
        internal static string Profile(int id, int clanId) =>
            "{'id':" + id + ",'name':'me','token':'t','heroId':1,'lang':'en','moneySoft':10,'moneyDust':0," +
            "'countGames':0,'countNameChanges':0,'idClan':" + clanId + ",'exp':0,'registerSince':0}";

        /// <summary>
        /// The fragment starts with a comma so it can be appended straight after the clan's users
        /// array. active is inserted unquoted and must be the JSON literal true or false.
        /// </summary>
        private static string Chest(string active, int start, int end) =>
            ",'chest':{'active':" + active + ",'start':" + start + ",'end':" + end + ",'level':1,'pointsTotal':0,'pointsRequire':10}";

        /// <summary>
        /// An inactive chest with start 100. ChestIsStartedOnceWhenItsTimerHasRunOut uses start 0
        /// to make a chest ready to start, so this default stays apart from that case.
        /// </summary>
        private static readonly string CHEST_WAITS = Chest("false", 100, 0);

        /// <summary>
        /// By default user 1 is Leader and user 2 is Member, with members_total 2 and a
        /// members_limit of 30. Later tests edit this text with Replace, so the fragments
        /// 'type':'open', 'members_total':2, 'role':'Leader' and 'league_min':0 must keep exactly
        /// this spelling.
        /// </summary>
        private static string Clan(int id, string chest = null, string users = "[{'id':1,'name':'me','role':'Leader'},{'id':2,'name':'b','role':'Member'}]") =>
            "{'id':" + id + ",'title':'Aces','icon':3,'league_min':0,'type':'open','tag':'#AC','members_limit':30,'members_total':2," +
            "'users':" + users + (chest ?? CHEST_WAITS) + "}";

        /// <summary>
        /// The event's user is read from params.user.id. Events of other kinds carry other params,
        /// as the clan_edit event with an author shows.
        /// </summary>
        private static string Event(long id, string type, int user, string message = "hi") =>
            "{'id':" + id + ",'type':'" + type + "','message':'" + message + "','time_add':0,'params':{'user':{'id':" + user + ",'name':'u'}}}";

        [Fact]
        public void JoiningAClanFetchesItsProfileAndEventFeed()
        {
            int feeds = 0;
            ClanInfo got = null;
            _clan.AllEventsUpdated += () => feeds++;
            _clan.profiles.GetClanProfile += c => got = c;

            // A profile with idClan 7 makes the client ask for clan.profile and then
            // clan.events.getList, in that order, before any clan data has arrived.
            _server.Receive("client.user.profile", Profile(1, 7));
            Assert.Equal(new[] { "clan.profile", "clan.events.getList" }, _server.sentCommands);
            Assert.Equal(7, (int)_server.LastData("clan.profile")["idClan"]);

            _server.Receive("client.clan.profile", Clan(7));
            Assert.Same(got, _clan.profiles.TryGetClan(7));
            Assert.Equal("Aces", got.options.title);
            Assert.Equal(ClanOptions.EType.Open, got.options.type);
            Assert.Equal(ClanRole.Leader, got.GetRole(1));

            // The list arrives as ids 5, 3 but is expected back ascending as 3, 5. The event whose
            // user is 1, the profile's own id, becomes user_own_message.
            _server.Receive("client.clan.events.getList",
                "{'listType':'all','list':[" + Event(5, "user_message", 2) + "," + Event(3, "user_message", 1) + "]}");
            Assert.Equal(1, feeds);
            Assert.Equal(new long[] { 3, 5 }, _clan.allEvents.Select(e => e.id).ToArray());
            Assert.Equal(ClanEventType.user_own_message, _clan.allEvents[0].type);
            Assert.Equal(ClanEventType.user_message, _clan.allEvents[1].type);
        }

        [Fact]
        public void AnEventWithoutAUserIsKeptWithTheRestOfItsList()
        {
            _server.Receive("client.user.profile", Profile(1, 7));
            // This clan_edit event has an author instead of a user. It is still kept in id order,
            // with a null user.
            string edit = "{'id':4,'type':'clan_edit','message':'','time_add':0,'params':{'author':{'id':2,'name':'b'}}}";
            _server.Receive("client.clan.events.getList", "{'listType':'all','list':[" + edit + "," + Event(5, "user_message", 1) + "]}");
            Assert.Equal(new long[] { 4, 5 }, _clan.allEvents.Select(e => e.id).ToArray());
            Assert.Null(_clan.allEvents[0].user);
            Assert.Equal(ClanEventType.user_own_message, _clan.allEvents[1].type);
        }
    
        /// <summary>
        /// roleInClan gives each role its permitted actions: Member none, Elder accept and kick,
        /// Co-leader adds demote and promote, Leader adds clan_edit. The role and button tests read
        /// these through the game data settings.
        /// </summary>
        internal const string SETTINGS =
            "{'settings':{'supportUrl':'','countGamesNameChange':3,'countNameChangesMax':1,'priceForClan':{'type':'soft','value':1000}," +
            "'clanMembersLimit':30,'roleInClan':{'Member':[],'Elder':['member_accept','member_kick']," +
            "'Co-leader':['member_accept','member_kick','demote','promote'],'Leader':['clan_edit','member_accept','member_kick','demote','promote']}," +
            "'clanChestLevels':[{'pointsRequire':100,'idCapsule':1}],'dayNextRemain':0}}";

        /// <summary>
        /// The settings have to reach a GameDataController on the session before the clan profile,
        /// which puts user 1 in myRole and the target in targetRole. The target's clan id 7 matches
        /// the received clan.
        /// </summary>
        private ClanRoleProfileController RoleController(string myRole, int targetId, string targetRole)
        {
            var gameData = new GameDataController();
            gameData.SetDispatcher(_server.session);
            _server.Receive("client.settings.all", SETTINGS);
            _server.Receive("client.user.profile", Profile(1, 7));
            _server.Receive("client.clan.profile", Clan(7, users:
                "[{'id':1,'name':'me','role':'" + myRole + "'},{'id':" + targetId + ",'name':'b','role':'" + targetRole + "'}]"));
            var target = new BasePlayerData(targetId, "b") { clan = new ClanPlayerInfo { id = 7 } };
            var pp = new ProfileParams(_users.user, _server.session, null, _clan.profiles, gameData, _server);
            return ClanRoleProfileController.CreateIfNeeded(pp, target);
        }

        /// <summary>
        /// Actions depend on both rank and permissions. Elder over Member gets only Kick, because
        /// Elder has no promote. Elder over Elder gets nothing at equal rank. Leader over Co-leader
        /// gets MakeALeader and Demote instead of Promote.
        /// </summary>
        [Theory]
        [InlineData("Leader", "Member", new[] { EClanRoleAction.Promote, EClanRoleAction.Kick })]
        [InlineData("Leader", "Co-leader", new[] { EClanRoleAction.MakeALeader, EClanRoleAction.Demote })]
        [InlineData("Co-leader", "Elder", new[] { EClanRoleAction.Promote, EClanRoleAction.Demote })]
        [InlineData("Elder", "Member", new[] { EClanRoleAction.Kick })]
        [InlineData("Elder", "Elder", new EClanRoleAction[0])]
        [InlineData("Member", "Leader", new EClanRoleAction[0])]
        public void MemberActionsFollowRankAndRolePermissions(string myRole, string targetRole, EClanRoleAction[] expected)
        {
            Assert.Equal(expected, RoleController(myRole, 2, targetRole).GetAllActions());
        }

        [Fact]
        public void RoleActionIsSentOnceUntilTheMembersStatusArrives()
        {
            var roles = RoleController("Leader", 2, "Member");
            roles.SendAction(EClanRoleAction.Kick);
            // The second Kick is not sent, because the first one is still waiting for the member's
            // status.
            roles.SendAction(EClanRoleAction.Kick);
            Assert.Equal(1, _server.sentCommands.Count(c => c == "clan.user.kick"));
            Assert.Equal(2, (int)_server.LastData("clan.user.kick")["idUser"]);

            // This partial status list makes member 2 an Elder. Id 9 is not in the clan and is not
            // added, so the clan keeps 2 users. After this status arrives, a new action (Demote)
            // is sent again.
            _server.Receive("client.clan.users.status", "{'idClan':7,'listType':'partial','list':[{'id':2,'name':'b','role':'Elder','isOnline':1},{'id':9,'name':'x'}]}");
            Assert.Equal(ClanRole.Elder, roles.TryGetPlayerData().role);
            Assert.Equal(2, _clan.profiles.TryGetClan(7).users.Length);
            roles.SendAction(EClanRoleAction.Demote);
            Assert.Equal("clan.user.demote", _server.sentCommands.Last());
        }

        [Fact]
        public void EventFeedAddsUpdatesDeletesAndTrimsWhenFull()
        {
            // The log records the order in which the feed's callbacks fire, one entry per
            // callback.
            var log = new List<string>();
            _clan.AllEventsUpdated += () => log.Add("all");
            _clan.EventAdded += e => log.Add("add" + e.id);
            _clan.EventUpdated += e => log.Add("upd" + e.id + e.message);
            _clan.EventRemoved += id => log.Add("del" + id);
            _server.Receive("client.user.profile", Profile(1, 7));
            _server.Receive("client.clan.profile", Clan(7));
            var first = Enumerable.Range(1, 45).Select(i => Event(i, "user_message", 2));
            _server.Receive("client.clan.events.getList", "{'listType':'all','list':[" + string.Join(",", first) + "]}");

            // Adding a clan_edit event drops the cached clan profile, so TryGetClan returns null
            // afterwards.
            _server.Receive("client.clan.events.getList", "{'listType':'add','list':[" + Event(46, "clan_edit", 2) + "]}");
            Assert.Null(_clan.profiles.TryGetClan(7));
            _server.Receive("client.clan.events.getList", "{'listType':'update','list':[" + Event(46, "clan_edit", 2, "new") + "]}");
            // Only the known id 1 produces a removal. The unknown id 99 is ignored without a
            // callback.
            _server.Receive("client.clan.events.getList", "{'listType':'delete','list':[{'id':1},{'id':99}]}");
            Assert.Equal(new[] { "all", "add46", "upd46new", "del1" }, log);
            Assert.Equal(45, _clan.allEvents.Count);

            var more = Enumerable.Range(47, 10).Select(i => Event(i, "user_message", 2));
            // After the delete, ids 2..46 remain (45 events). Adding 47..56 makes 55, and the feed
            // keeps the newest 30, ids 27..56. The trim ends with a full-feed update ("all")
            // rather than only per-event adds.
            _server.Receive("client.clan.events.getList", "{'listType':'add','list':[" + string.Join(",", more) + "]}");
            Assert.Equal(30, _clan.allEvents.Count);
            Assert.Equal(27, _clan.allEvents[0].id);
            Assert.Equal("all", log.Last());
        }

        [Fact]
        public void ChestIsStartedOnceWhenItsTimerHasRunOut()
        {
            _server.Receive("client.user.profile", Profile(1, 7));
            // An inactive chest with start and end 0 counts as ready. The same profile arrives
            // twice, yet clan.startChest is sent only once.
            string ready = Chest("false", 0, 0);
            _server.Receive("client.clan.profile", Clan(7, ready));
            _server.Receive("client.clan.profile", Clan(7, ready));
            Assert.Equal(1, _server.sentCommands.Count(c => c == "clan.startChest"));
        }

        [Fact]
        public void ActiveChestIsFinishedWhenItEnds()
        {
            _server.Receive("client.user.profile", Profile(1, 7));
            // An active chest is not finished at once; clan.finishChest goes out only after frames
            // have advanced. Finishing it never starts a new chest.
            _server.Receive("client.clan.profile", Clan(7, Chest("true", 0, 1)));
            Assert.DoesNotContain("clan.finishChest", _server.sentCommands);
            Assert.True(FramesUntil(() => _server.sentCommands.Contains("clan.finishChest"), 5f, 0.1f, 100));
            Assert.DoesNotContain("clan.startChest", _server.sentCommands);
        }

        [Fact]
        public void TopsAreRequestedBeforeLoginAndCachedPerType()
        {
            // The server is unauthorized, so tops can be requested before login. Answers are
            // cached per type, and a type never asked for returns null.
            var tops = new ClanTops();
            var server = new TestServer(authorized: false);
            tops.SetDispatcher(server.session);
            ClanTopsType got = ClanTopsType.undefined;
            tops.GetTopsEvent += t => got = t;

            tops.RequestTops(ClanTopsType.country);
            Assert.Equal("country", (string)server.LastData("clan.tops")["type"]);
            server.Receive("client.clan.tops", "{'type':'country','list':[" + Clan(3) + "," + Clan(4) + "]}");
            Assert.Equal(ClanTopsType.country, got);
            Assert.Equal(new[] { 3, 4 }, tops.TryGetTops(ClanTopsType.country).Select(c => c.id).ToArray());
            Assert.Null(tops.TryGetTops(ClanTopsType.global));
        }

        [Fact]
        public void ClanBadgeCountsJoinAndBattleRequestsOfOthersAndTheReadyChest()
        {
            var chest = new ClanCapsuleEventController(_server.session);
            // The capsule controller has to be registered with the user's event controller, or the
            // chestclan event below never reaches it.
            _users.eventController.RegisterBasicListener(chest);
            var badge = new ClanNotif(_clan, chest);
            _server.Receive("client.user.profile", Profile(1, 7));
            _server.Receive("client.clan.profile", Clan(7));
            // Of these four events, the badge counts 2: the join request of user 5 and the battle
            // request of user 2. The battle request of user 1, the user's own, and the message do
            // not count.
            _server.Receive("client.clan.events.getList", "{'listType':'all','list':[" + Event(1, "join_request", 5) + "," +
                Event(2, "battle_request", 2) + "," + Event(3, "battle_request", 1) + "," + Event(4, "user_message", 2) + "]}");
            Assert.Equal(2, badge.notifCount);

            // A ready clan chest adds one to the badge (3). Opening it sends its event id 8 and
            // takes the badge back to 2.
            _server.Receive("client.user.events", "{'listType':'all','events':{'chestclan':[{'id':8,'needConfirm':false,'params':{'capsuleId':2},'timeRemain':0}]}}");
            Assert.Equal(3, badge.notifCount);
            chest.OpenCapsule(chest.TryGetEvent());
            Assert.Equal(8, (int)_server.LastData("user.capsule.open.ready")["id"]);
            Assert.Equal(2, badge.notifCount);

            // Deleting the join request event lowers the badge to 1.
            _server.Receive("client.clan.events.getList", "{'listType':'delete','list':[{'id':1}]}");
            Assert.Equal(1, badge.notifCount);
        }

        [Fact]
        public void LeavingTheClanDropsItsFeedAndAsksForNothing()
        {
            _server.Receive("client.user.profile", Profile(1, 7));
            _server.Receive("client.clan.events.getList", "{'listType':'all','list':[" + Event(1, "user_message", 2) + "]}");
            // The sent count is taken before leaving, to show that leaving sends nothing.
            int sent = _server.sent.Count;

            // Clan id 0 empties the feed without any request. Joining clan 9 afterwards asks for
            // that clan's profile.
            _server.Receive("client.user.profile", Profile(1, 0));
            Assert.Empty(_clan.allEvents);
            Assert.Equal(sent, _server.sent.Count);

            _server.Receive("client.user.profile", Profile(1, 9));
            Assert.Equal(9, (int)_server.LastData("clan.profile")["idClan"]);
        }

        [Theory]
        [InlineData(0, "Member", "open", 2, "enter")]
        [InlineData(0, "Member", "closed", 2, "request")]
        [InlineData(0, "Member", "open", 30, "")]
        [InlineData(9, "Member", "open", 2, "")]
        [InlineData(7, "Member", "open", 2, "leave")]
        [InlineData(7, "Leader", "open", 2, "edit")]
        [InlineData(7, "Leader", "open", 1, "liquidate,edit")]
        public void ClanProfileOffersJoinLeaveOrLiquidateByTheUsersClanAndRole(int userClan, string role, string type, int members, string expected)
        {
            var gameData = new GameDataController();
            gameData.SetDispatcher(_server.session);
            _server.Receive("client.settings.all", SETTINGS);
            _server.Receive("client.user.profile", Profile(1, userClan));
            // The Replace calls rewrite the default clan's type, member total and user 1's role.
            // Members 30 reaches the limit of 30, which hides the join buttons.
            _server.Receive("client.clan.profile", Clan(7).Replace("'type':'open'", "'type':'" + type + "'")
                .Replace("'members_total':2", "'members_total':" + members).Replace("'role':'Leader'", "'role':'" + role + "'"));
            var buttons = TestScene.Object<ClanProfileActionButtons>();
            buttons.UpdateView(_clan.profiles.TryGetClan(7), _users.user, gameData.settings.clanSettings);
            // The array pairs each button's child object name with the label used in the expected
            // string. Labels of active buttons are joined in this fixed order, so "liquidate,edit"
            // means both are shown.
            var names = new[] { "_enterButton", "enter", "_sendRequestButton", "request", "_leaveButton", "leave", "_liquidateButton", "liquidate", "_editButton", "edit" };
            Assert.Equal(expected, string.Join(",", Enumerable.Range(0, 5)
                .Where(i => buttons.transform.Find(names[2 * i]).gameObject.activeSelf).Select(i => names[2 * i + 1])));
        }

        [Fact]
        public void SavingAnEditedClanKeepsItsMinimumLeagueWhenTheSelectorIsUntouched()
        {
            var gameData = new GameDataController();
            gameData.SetDispatcher(_server.session);
            // The leagues must be loaded, because InitAsEdit fills the league selector from
            // gameData.leagues.
            _server.Receive("client.game.leagues", LeagueTests.LEAGUES);
            _server.Receive("client.user.profile", Profile(1, 7));
            // The clan's minimum league is set to 2, so a fallback to the default 0 would show up
            // in the assertion.
            _server.Receive("client.clan.profile", Clan(7).Replace("'league_min':0", "'league_min':2"));
            // the prefab's icon list holds the clan's icon 3
            var view = TestScene.Object<ClanOptionView>(v => typeof(PrefabIconsList).GetField("_icons", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(
                typeof(PrefabIcon).GetField("_iconsList", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(v.GetComponentInChildren<PrefabIcon>(true)),
                new[] { new PrefabIconsList.Icon { id = 3 } }));
            view.InitAsEdit(gameData.leagues);
            view.ShowClanEdit(_clan.profiles.TryGetClan(7).options);
            // Saving without touching the selector keeps the clan's leagueMin of 2 and its title
            // in view.data.
            view.OnClickEditClan();
            Assert.Equal(2, view.data.leagueMin);
            Assert.Equal("Aces", view.data.title);
        }
}
}
