using System.Collections.Generic;
using System.Linq;
using CasualPoker.Dispatcher;
using CasualPoker.Dto;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.Errors;
using CasualPoker.Network;
using CasualPoker.Network.Requests;
using CasualPoker.Network.Responses;
using CasualPoker.View.Windows;
using NorleTia.WinSystem;
using TinyJSON;
using UnityEngine;

namespace CasualPoker.Tests
{
    /// <summary>
    /// The server a test owns: a dispatcher under the program's SessionCommandDispatcher (or bare, for a
    /// MainController, which makes the session and runs Init itself). Requests land in <see cref="sent"/> as
    /// wire JSON; replies in the wire format go through ResponseContainer/BaseResponse, by hand
    /// (<see cref="Receive"/>) or from <see cref="replies"/> on the next frame. It is the error handler
    /// (<see cref="errors"/>) and the parse context (the user is <see cref="userId"/>), unless joined to a
    /// BattleController as MainController and InitState join them (<see cref="JoinBattle"/>).
    /// </summary>
    internal class TestServer : BaseCommandDispatcher, IErrorHandler, IParseContext, IPingSender
    {
        public readonly List<ProxyObject> sent = new List<ProxyObject>();
        public readonly List<E_ErrorCode> errors = new List<E_ErrorCode>();
        public readonly SessionCommandDispatcher session;

        /// <summary>What the server answers by itself on the next frame: a sent cmd -> reply cmd, data, reply cmd, data...</summary>
        public Dictionary<string, string[]> replies;
        public int userId = 1;
        public int resets;

        /// <summary>Set by <see cref="JoinBattle"/>.</summary>
        public GameDataController gameData { get; private set; }
        public BattleController battle { get; private set; }

        /// <summary>With join false, a subclass joins its controllers to the session first and then calls <see cref="JoinBattle"/>.</summary>
        public TestServer(bool authorized = true, bool bare = false, bool join = true)
        {
            if (bare)
                return;
            session = new SessionCommandDispatcher(this, "en");
            if (join)
                Join(this, authorized);
        }

        /// <summary>The BattleController on the game data is the parse context; the game data asks through the session.</summary>
        protected void JoinBattle()
        {
            gameData = new GameDataController();
            battle = new BattleController(session, gameData, this);
            Join(battle, true);
            gameData.SetDispatcher(session);
        }

        private void Join(IParseContext parseContext, bool authorized)
        {
            Init(parseContext, this);
            if (authorized)
                session.OnAuthorizationComplete();
        }

        private System.Action _pong;

        /// <summary>It answers a ping on the next frame.</summary>
        public override IPingSender pingSender => this;
        bool IPingSender.isActive => true;
        event System.Action IPingSender.OnPongReceived { add { _pong += value; } remove { _pong -= value; } }
        void IPingSender.SendPing() { EngineHost.Post(() => _pong?.Invoke()); }
        protected override void InternalInit() { CallInitComplete(); }
        protected override void InternalReset() { resets++; }

        protected override void SendRequest(RequestContainer rc)
        {
            var batch = (ProxyObject)JSON.Load(JSON.Dump(rc, EncodeOptions.NoTypeHints));
            foreach (Variant command in (ProxyArray)batch["commands"])
            {
                sent.Add((ProxyObject)command);
                string[] answer;
                if (replies != null && replies.TryGetValue((string)command["cmd"], out answer) && answer != null)
                    EngineHost.Post(() => { for (int i = 0; i < answer.Length; i += 2) Receive(answer[i], answer[i + 1]); });
            }
        }

        public string[] sentCommands => sent.Select(c => (string)c["cmd"]).ToArray();

        public List<ProxyObject> AllSent(string cmd) => sent.Where(c => (string)c["cmd"] == cmd).ToList();

        public ProxyObject LastSent(string cmd) => sent.Last(c => (string)c["cmd"] == cmd);

        public Variant LastData(string cmd) => LastSent(cmd)["data"];

        /// <summary>One server message with one command; quotes may be written as '.</summary>
        public void Receive(string cmd, string data)
        {
            string json = "{'timeExecTotal':'0','commands':{'1':[{'cmd':'" + cmd + "','status':'ok','data':" + data + "}]}}";
            OnMessageRecieved(new ResponseContainer(parseContext, (ProxyObject)JSON.Load(json.Replace('\'', '"'))));
        }

        ICustomHandlersList IErrorHandler.customHandlers => null;
        void IErrorHandler.HandleError(E_ErrorCode info) { errors.Add(info); }

        int IParseContext.userID => userId;
        int IParseContext.rivalID => 0;
        string IParseContext.battleID => null;
        IGameDataController IParseContext.gameData => null;
        int IParseContext.GetHeroId(int playerId) { return 0; }
    }

    /// <summary>
    /// A window the test registers for one type, in place of one that needs scene data; it keeps what it was asked to
    /// show, and shows and closes at once.
    /// </summary>
    internal sealed class RecordingWindow : PokerBaseWindow
    {
        public EWindowType type;
        public readonly List<BaseWindowInfo> shown = new List<BaseWindowInfo>();
        protected override EWindowType pokerWindowType => type;
        public BaseWindowInfo info => shown.LastOrDefault();
        protected override void onShow(BaseWindowInfo info) { shown.Add(info); }
        protected override IOpenCloseAnimation CreateOpenCloseAnimation() { return new WindowEmptyAnimation(); }

        public static RecordingWindow Register(EWindowType type)
        {
            WinManager.instance.UnregisterWindow(PokerWindowType.Get(type));
            var window = new GameObject(type.ToString()).AddComponent<RecordingWindow>();
            window.type = type;
            Launcher.Placeholders.Fill(window);
            WinManager.instance.RegisterWindow(window);
            return window;
        }
    }
}
