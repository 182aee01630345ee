/*
 * Tests the league, rating and quest controllers through a fake server. Each test feeds JSON
 * replies with _server.Receive, then checks two things: the commands the controllers send back,
 * read from sent and sentCommands, and the state the controllers expose. Every test class builds
 * its controllers on a fresh TestServer's session in its constructor, so each test starts with an
 * empty sent list. Frames steps the engine so that time-driven code in the controllers can run.
 * The order of steps inside a test matters, because a reply only has meaning after the state or
 * request it answers.
 */
using System.Collections.Generic;
using System.Linq;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.Events;
using CasualPoker.Logic.Controllers.Leagues;
using CasualPoker.Model.Leagues;
using CasualPoker.Model.Quests;
using CasualPoker.Model.Ratings;
using CasualPoker.Model.Res;
using CasualPoker.View.Leagues.LeagueRatings;
using CasualPoker.View.Quests;
using CasualPoker.View.Windows;
using Xunit;

namespace CasualPoker.Tests
{
    public class LeagueTests : EngineScope
    {
        /// <summary>
        /// There are two leagues. League 1 lists its rewards out of order: places 4–10 get 20 exp
        /// and places 1–3 get 50 exp. League 2 has a single empty reward covering places 1–100. The
        /// reward theory relies on exactly these ranges and amounts.
        /// </summary>
        internal const string LEAGUES =
            "{'list':[{'id':1,'type':'Beginner','order':1,'title':'B','duration':600,'placesUp':10,'placesDown':0,'heroDailyExp':5,'capsuleDailySoft':10," +
            "'rewards':[{'from':4,'to':10,'reward':[{'res':'exp','amount':20}]},{'from':1,'to':3,'reward':[{'res':'exp','amount':50}]}]}," +
            "{'id':2,'type':'Pro','order':2,'title':'P','duration':600,'placesUp':10,'placesDown':10,'heroDailyExp':7,'capsuleDailySoft':20," +
            "'rewards':[{'from':1,'to':100,'reward':[]}]}]}";

        private readonly TestServer _server = new TestServer();
        private readonly LeaguesController _leagues;

        public LeagueTests()
        {
            _leagues = new LeaguesController(_server.session);
        }

        /// <summary>
        /// Builds a league.info reply. listId becomes idLeagueStarted, the league id is always 1,
        /// and the stats give league 1 a best place of 3 and give no entry for league 2.
        /// </summary>
        private static string Info(int listId, int timeRemain)
        {
            return "{'idLeague':1,'timeRemain':" + timeRemain + ",'idLeagueStarted':" + listId + ",'leaguesStats':[{'id':1,'placeBest':3}]}";
        }

        [Fact]
        public void LeagueInfoAndLobbyLoadAtLogin()
        {
            // StartLoad sends both requests at once, but OnLoaded waits until both replies have
            // arrived. The test checks that the info reply alone leaves done false.
            var loader = new InitLeagueController(_leagues);
            bool done = false;
            loader.OnLoaded += l => done = true;
            loader.StartLoad();
            Assert.Equal(new[] { "user.league.info", "user.league.lobby" }, _server.sentCommands);

            _server.Receive("client.user.league.info", Info(40, 600));
            Assert.False(done);
            _server.Receive("client.user.league.lobby", "{'idLeagueStarted':40,'users':[{'id':5,'name':'a','place':1,'value':90},{'id':6,'name':'b','place':2,'value':80}]}");
            Assert.True(done);

            Assert.Equal(40, _leagues.leagueUserInfo.leagueListId);
            Assert.Equal(3, _leagues.leagueUserInfo.bestPlaces.GetBestPlaceForLeague(1));
            // League 2 has no entry in leaguesStats, so its best place reads as 0.
            Assert.Equal(0, _leagues.leagueUserInfo.bestPlaces.GetBestPlaceForLeague(2));
            Assert.Equal(new long[] { 90, 80 }, _leagues.lobbyList.Select(p => p.value).ToArray());
            // The current list is the idLeagueStarted taken from the info reply, here 40.
            Assert.True(_leagues.IsCurrentUserLeague(40));
        }

        /// <summary>
        /// Counts getFinishResult commands for one list id, so the tests can show a request is sent
        /// exactly once and not repeated.
        /// </summary>
        private int FinishRequests(int listId)
        {
            return _server.sent.Count(c => (string)c["cmd"] == "user.league.getFinishResult" && (int)c["data"]["idLeagueStarted"] == listId);
        }

        [Fact]
        public void TheFinishResultIsAskedForOnceWhenTheLeagueTimeEnds()
        {
            // With timeRemain 2 nothing is asked yet. After 35 frames the time has run out and
            // exactly one request for list 40 has gone out.
            _server.Receive("client.user.league.info", Info(40, 2));
            Assert.Equal(0, FinishRequests(40));
            Frames(35);
            Assert.Equal(1, FinishRequests(40));

            // A later info for the same list that reports 0 remaining does not trigger a second
            // request.
            _server.Receive("client.user.league.info", Info(40, 0));
            Assert.Equal(1, FinishRequests(40));
        }

        [Fact]
        public void ANewLeagueListAsksForTheOldListsResult()
        {
            // Switching from list 40 to list 41 asks at once for list 40's result.
            _server.Receive("client.user.league.info", Info(40, 600));
            _server.Receive("client.user.league.info", Info(41, 600));
            Assert.Equal(1, FinishRequests(40));
            Assert.Equal(0, FinishRequests(41));
            // After ten more frames that single request is still the only command sent, so nothing
            // is asked about the new list 41.
            Frames(10);
            Assert.Single(_server.sent);
        }

        [Fact]
        public void TheRatingWindowGetsTheUsersOfItsLeagueList()
        {
            _server.Receive("client.user.league.info", Info(40, 600));
            // The first window takes no list id and uses the current list 40. The second names
            // list 39. Each window sends user.league.users when it is built, in the order the
            // windows are built.
            var mine = new LRWindowInfo(null, _leagues);
            var other = new LRWindowInfo(null, _leagues, 39, 1);
            int received = 0;
            // Only the window for the current list is subscribed to LeagueListReceived, so
            // received counts its replies alone.
            mine.LeagueListReceived += () => received++;
            Assert.Equal(new[] { 40, 39 }, _server.sent.Select(c => (int)c["data"]["idLeagueStarted"]).ToArray());
            Assert.All(_server.sentCommands, c => Assert.Equal("user.league.users", c));

            // a reply without a list id is for the user's current list
            _server.Receive("client.user.league.users", "{'users':[{'id':5,'name':'a','place':1,'value':90}]}");
            Assert.Equal(1, received);
            Assert.Equal(5, mine.leaguePlayers.Single().id);
            Assert.Null(other.leaguePlayers);
            Assert.True(mine.isCurrentUserLeague);
            Assert.False(other.isCurrentUserLeague);

            // A reply tagged 39 reaches only the second window. An empty users array gives an
            // empty player list rather than null, and the first window's event is not raised
            // again.
            _server.Receive("client.user.league.users", "{'idLeagueStarted':39,'users':[]}");
            Assert.Empty(other.leaguePlayers);
            Assert.Equal(1, received);
        }

        /// <summary>
        /// Place 2 gets 50 exp. Place 10 gets 20 exp, since the upper bound of a range is
        /// inclusive. Places 11 and 100 fall outside league 1's ranges but still return a reward
        /// with no exp, so the amount falls back to 0. League 2, place 1 hits the empty reward.
        /// </summary>
        [Theory]
        [InlineData(1, 2, 50)]
        [InlineData(1, 10, 20)]
        [InlineData(1, 11, 0)]
        [InlineData(1, 100, 0)]
        [InlineData(2, 1, 0)]
        public void LeagueRewardsCoverEveryPlaceOfTheList(int leagueId, int place, int exp)
        {
            // SetDispatcher must be called before the leagues message arrives, or the controller
            // never receives it.
            var gameData = new GameDataController();
            gameData.SetDispatcher(_server.session);
            _server.Receive("client.game.leagues", LEAGUES);

            League league = gameData.GetLeague(leagueId);
            League.RewardInfo reward = league.FindRewardForPlace(place);
            Assert.NotNull(reward);
            Assert.Equal(exp, reward.TryToFindExpRes()?.amount ?? 0);
            // For league 1 the total exp prize sums the per-place amounts: 3 places × 50 + 7
            // places × 20 = 290. League 2 totals 0.
            Assert.Equal(leagueId == 1 ? 3 * 50 + 7 * 20 : 0, league.GetAllExpPrize());
        }
    }

    /// <summary>
    /// Each OnDataReady call is logged as "Type:count", so results served from the cache are as
    /// visible as fresh ones.
    /// </summary>
    public class RatingTests : EngineScope
    {
        private readonly TestServer _server = new TestServer();
        private readonly RatingsController _ratings;
        private readonly List<string> _ready = new List<string>();

        public RatingTests()
        {
            _ratings = new RatingsController(_server.session);
            _ratings.OnDataReady += (players, type) => _ready.Add(type + ":" + players.Length);
        }

        /// <summary>
        /// Builds a tops.info reply with count players. Player i has id i, place i, value 100 − i,
        /// and is online. A count of 0 gives an empty list.
        /// </summary>
        private static string Tops(string type, int count)
        {
            var list = Enumerable.Range(1, count).Select(i => "{'id':" + i + ",'name':'p" + i + "','place':" + i + ",'value':" + (100 - i) + ",'user':{'isOnline':true}}");
            return "{'type':'" + type + "','list':[" + string.Join(",", list) + "]}";
        }

        [Fact]
        public void TopsAreLoadedOnceAndThenServedFromTheCache()
        {
            // The request carries the rating type in lower case.
            _ratings.RequestRatings(RatingsType.Global);
            Assert.Equal("global", (string)_server.LastSent("tops.info")["data"]["type"]);
            _server.Receive("client.tops.info", Tops("global", 2));

            // The second Global request is answered from the cache: nothing new is sent, yet
            // OnDataReady fires again.
            _ratings.RequestRatings(RatingsType.Global);
            Assert.Single(_server.sent);
            Assert.Equal(new[] { "Global:2", "Global:2" }, _ready);

            // an empty answer is shown but asked for again next time
            _ratings.RequestRatings(RatingsType.Country);
            _server.Receive("client.tops.info", Tops("country", 0));
            _ratings.RequestRatings(RatingsType.Country);
            // Three sends in total: global once, and country twice because its empty answer was
            // not cached.
            Assert.Equal(3, _server.sent.Count);
            _ratings.ResetCache();
            Assert.False(_ratings.HasCache(RatingsType.Global));
        }

        [Fact]
        public void PreloadFetchesGlobalThenCountry()
        {
            int complete = 0;
            _ratings.OnPreloadComplete += () => complete++;
            // Preload is sequential. Country is asked for only after the global reply arrives, and
            // OnPreloadComplete fires after both replies.
            _ratings.Preload();
            Assert.Equal(new[] { "global" }, _server.sent.Select(c => (string)c["data"]["type"]).ToArray());
            _server.Receive("client.tops.info", Tops("global", 1));
            Assert.Equal(new[] { "global", "country" }, _server.sent.Select(c => (string)c["data"]["type"]).ToArray());
            Assert.Equal(0, complete);
            _server.Receive("client.tops.info", Tops("country", 1));
            Assert.Equal(1, complete);
            // With both types cached, a second Preload completes at once without sending anything.
            _ratings.Preload();
            Assert.Equal(2, complete);
            Assert.Equal(2, _server.sent.Count);
        }

        [Fact]
        public void FriendsTopsCarryOnlineStatusAndCanSkipTheCache()
        {
            string[] ids = { "fb1", "fb2" };
            // The friend ids travel as an array under data.data.
            _ratings.RequestFriendsRatings(ids);
            var data = _server.LastSent("tops.info")["data"];
            Assert.Equal("friends", (string)data["type"]);
            Assert.Equal(2, ((TinyJSON.ProxyArray)data["data"]).Count);

            LeaguePlayerData[] got = null;
            _ratings.OnDataReady += (players, type) => got = players;
            _server.Receive("client.tops.info", Tops("friends", 2));
            // Friends results are FriendPlayerData, and their online status comes from each
            // entry's user.isOnline.
            Assert.True(((FriendPlayerData)got[0]).playerStatus.isOnline);

            // The same ids are served from the cache, the IgnoreCache variant sends again, and
            // null ids send nothing at all.
            _ratings.RequestFriendsRatings(ids);
            Assert.Single(_server.sent);
            _ratings.RequestFriendsRatingsIgnoreCache(ids);
            Assert.Equal(2, _server.sent.Count);
            _ratings.RequestFriendsRatings(null);
            Assert.Equal(2, _server.sent.Count);
        }
    }

    public class QuestTests : EngineScope
    {
        /// <summary>
        /// Quest 5 is at 1 of 3 and quest 6 is at 2 of 2, so it is complete. timeRemainChange 0
        /// leaves its timer inactive, while timeRemainNew 300 starts the other timer.
        /// </summary>
        private const string QUESTS =
            "{'timeRemainChange':0,'timeRemainNew':300,'maxQuests':3,'quests':[" +
            "{'id':5,'class':'win','required':3,'progress':1,'description':'d','bonuses':[{'res':'money','type':'soft','value':20}]}," +
            "{'id':6,'class':'play','required':2,'progress':2,'description':'d','bonuses':[]}]}";

        private readonly TestServer _server = new TestServer();
        private readonly QuestController _quests;

        public QuestTests()
        {
            _quests = new QuestController(_server.session);
        }

        [Fact]
        public void QuestsLoadAtLogin()
        {
            var loader = new InitQuestController(_quests);
            bool done = false;
            loader.OnLoaded += l => done = true;
            loader.StartLoad();
            Assert.Equal(new[] { "user.quests.all" }, _server.sentCommands);

            _server.Receive("client.user.quests.all", QUESTS);
            Assert.True(done);
            Assert.Equal(3, _quests.maxActiveQuestsCount);
            Assert.False(_quests.timeRemainToChange.isActive);
            Assert.True(_quests.timeRemainToGetNew.isActive);
            Assert.Equal(new[] { false, true }, _quests.quests.Select(q => q.isCompleted).ToArray());
            // A bonus whose res is money and whose type is soft is parsed as a MoneyResource worth
            // 20.
            Assert.Equal(20, ((MoneyResource)_quests.FindQuest(5).bonuses[0]).money.value);
        }

        [Theory]
        [InlineData(true, "user.quests.complete")]
        [InlineData(false, "user.quests.replace")]
        public void CompleteAndReplaceSendTheQuestId(bool complete, string cmd)
        {
            _server.Receive("client.user.quests.all", QUESTS);
            // Completing or replacing a quest only sends the command with idQuest. The test then
            // checks that the local list still holds two quests.
            if (complete)
                _quests.CompleteQuest(6);
            else
                _quests.ReplaceQuest(5);
            Assert.Equal(complete ? 6 : 5, (int)_server.LastSent(cmd)["data"]["idQuest"]);
            // the list itself changes only with the server's next list
            Assert.Equal(2, _quests.quests.Length);
        }

        [Fact]
        public void ANewQuestListedBeforeTheShownOnesGetsAFreeSlot()
        {
            _server.Receive("client.user.quests.all", QUESTS);
            var screen = TestScene.Object<QuestScreen>();
            screen.Init(null, _quests, null);
            // The new list puts quest 7 in front of the ones already shown. The screen must then
            // show all three quests, each in an active slot.
            _server.Receive("client.user.quests.all", QUESTS.Replace("'quests':[", "'quests':[{'id':7,'class':'play','required':2,'progress':0,'description':'d','bonuses':[]},"));
            // the blank slot prefab beside the grid holds no quest
            var shown = screen.GetComponentsInChildren<QuestSlot>(true).Where(s => s.go.activeSelf && s.data != null).Select(s => s.data.id);
            Assert.Equal(new[] { 5, 6, 7 }, shown.OrderBy(id => id).ToArray());
        }

        [Fact]
        public void AQuestProgressEventRaisesTheQuestOnceAndShowsTheProgressWindow()
        {
            // RecordingWindow keeps every info shown in a QuestProgress window, so the test can
            // count how many times the window appeared.
            var window = RecordingWindow.Register(EWindowType.QuestProgress);
            var events = new EventController(_server.session);
            _server.Receive("client.user.quests.all", QUESTS);
            // sent before the listener is there: it is handed over at registration, and only once
            _server.Receive("client.user.events", "{'listType':'partial','events':{'questProgress':[{'id':1,'needConfirm':false,'params':{'idQuest':5,'progress':2}}]}}");
            // Registering the listener delivers the buffered event. The window opens once with the
            // old progress of 1, the quest moves to 2, and no command is sent.
            events.RegisterInfoListener(new QuestProgressEventListener(_quests));

            var info = (QuestProgressInfo)Assert.Single(window.shown);
            Assert.Equal(1, info.oldProgress);
            Assert.Equal(2, _quests.FindQuest(5).progress);
            Assert.Equal(new[] { "user.quests.all" }, _server.sentCommands);

            // an older progress changes nothing
            _server.Receive("client.user.events", "{'listType':'partial','events':{'questProgress':[{'id':2,'needConfirm':false,'params':{'idQuest':5,'progress':1}}]}}");
            Assert.Equal(2, _quests.FindQuest(5).progress);
            // The single command sent is still the first quests request.
            Assert.Single(_server.sent);
        }
    }
}
