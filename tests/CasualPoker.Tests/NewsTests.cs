/*
 * Tests the news flow through a test server. News are requested only after the session is
 * authorized, and the server's list reaches OnNewsRecieved in order with its types and isNew
 * flags. A pushed news item of type must, unlike recommend, stops a restarted game from sending
 * session.start again.
 */
using System.Collections.Generic;
using System.Linq;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.News;
using Xunit;

namespace CasualPoker.Tests
{
    public class NewsTests : EngineScope
    {
        /// <summary>
        /// Builds one news item as wire JSON with single quotes, which TestServer.Receive turns
        /// into double quotes.
        /// </summary>
        private static string News(string type, bool isNew = true) =>
            "{'header':'h','text':'t','date':0,'buttonLabel':'ok','type':'" + type + "','imgUrl':'','isNew':" + (isNew ? "true" : "false") + "}";

        [Fact]
        public void NewsAreAskedForAfterLoginOnlyAndDeliveredToListeners()
        {
            var server = new TestServer(authorized: false);
            var news = new NewsController();
            news.SetDispatcher(server.session);
            List<NewsInfo> got = null;
            news.OnNewsRecieved += l => got = l;

            news.RequestNews();
            Assert.Empty(server.sent);
            server.session.OnAuthorizationComplete();
            news.RequestNews();
            // The first RequestNews, made before authorization, sent nothing; this one asks for a
            // limit of 5.
            Assert.Equal(5, (int)server.LastData("news.get")["limit"]);

            server.Receive("client.news.all", "{'list':[" + News("no") + "," + News("recommend", false) + "]}");
            Assert.Equal(new[] { NewsInfo.EType.no, NewsInfo.EType.recommend }, got.Select(n => n.type).ToArray());
            Assert.False(got[1].isNew);
        }

        [Theory]
        [InlineData("must", 1)]
        [InlineData("recommend", 2)]
        public void MustUpdateNewsStopsTheGameFromStartingAgain(string type, int sessionStarts)
        {
            var game = new StartTests.TestGame();
            var server = game.dispatcher;
            server.Receive("client.session.start", "{'sid':'s1'}");
            Assert.Contains("user.login.byToken", server.sentCommands);

            server.Receive("client.news.update", "{'update':" + News(type) + "}");
            game.main.Restart();
            // With must, the only session.start is the first one; with recommend, the restart
            // sends a second.
            Assert.Equal(sessionStarts, server.sentCommands.Count(c => c == "session.start"));
            game.Dispose();
        }
    }
}
