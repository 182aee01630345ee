using System;
using System.Collections.Generic;
using System.Linq;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.Errors;
using CasualPoker.Logic.Controllers.Localization;
using CasualPoker.Logic.Controllers.Money;
using CasualPoker.Logic.Controllers.News;
using CasualPoker.Logic.Controllers.OldUser;
using CasualPoker.Logic.Controllers.Ping;
using CasualPoker.Network;
using Xunit;

namespace CasualPoker.Tests
{
    public class NewsTests : EngineScope
    {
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
            Assert.Equal(5, (int)server.LastData("news.get")["limit"]);

            server.Receive("client.news.all", "{'list':[" + News("no") + "," + News("recommend", false) + "]}");
            Assert.Equal(new[] { NewsInfo.EType.no, NewsInfo.EType.recommend }, got.Select(n => n.type).ToArray());
            Assert.False(got[1].isNew);
        }

        private sealed class View : IGameView, IGameEvents, ITokenSaver, IErrorView
        {
            public event Action OnRestartRequested;
            public event Action OnClearData { add { } remove { } }
            public event Action OnFinishBattle { add { } remove { } }
            public event Action<E_ErrorCode> OnViewComplete { add { } remove { } }
            public void Restart() { OnRestartRequested(); }

            public INameProvider nameProvider => null;
            public ITokenSaver tokenSaver => this;
            public IFirstBattleLogic firstBattleLogic => null;
            public IDirectStartBattleView directStartBattleView => null;
            public IPvpStartBattleView pvpStartBattleView => null;
            public IMainLoader mainLoader => null;
            public IErrorView errorView => this;
            public IMoneyView moneyView => null;
            public INewsView newsView => null;
            public ILocalizationController localizationController => null;
            public IOldUserView oldUserView => null;
            public string defaultLang => "en";
            public bool hasToken => true;
            public string savedUserToken => "tok";
            public void SaveToken(string token) { }
            public void ClearToken() { }
            public void ShowError(E_ErrorCode info) { }
        }

        private sealed class Ping : BasePingController
        {
            public override void Start(IErrorHandler eh, IPingSender ps) { }
            public override void Reset() { }
        }

        [Theory]
        [InlineData("must", 1)]
        [InlineData("recommend", 2)]
        public void MustUpdateNewsStopsTheGameFromStartingAgain(string type, int sessionStarts)
        {
            var server = new TestServer(bare: true);
            var view = new View();
            var main = new MainController(view, view, server, new Ping());
            main.Init();
            server.Receive("client.session.start", "{'sid':'s1'}");
            Assert.Contains("user.login.byToken", server.sentCommands);

            server.Receive("client.news.update", "{'update':" + News(type) + "}");
            view.Restart();
            Assert.Equal(sessionStarts, server.sentCommands.Count(c => c == "session.start"));
        }
    }
}
