/*
 * These xUnit tests drive the program's start, its restarts after errors, ping with the connection
 * indicator, and exception reports. They use two setups. End-to-end tests build and launch the
 * GameServer project as a separate process on a loopback websocket, then run the real first scene
 * through RunStartToMainMenu. The other tests call NewGame, which joins MainController to a
 * PingServer the test owns, so each test pushes received commands, socket errors and pongs by hand
 * and reads what was sent. GameServerProcess.Start must come before RunStartToMainMenu because it
 * sets the server URL the start connects to.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading;
using CasualPoker.Audio;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.Errors;
using CasualPoker.Logic.Controllers.Localization;
using CasualPoker.Logic.Controllers.Money;
using CasualPoker.Logic.Controllers.News;
using CasualPoker.Logic.Controllers.OldUser;
using CasualPoker.Logic.Controllers.Ping;
using CasualPoker.Logic.Controllers.States;
using CasualPoker.Dto.Request.Main;
using CasualPoker.Network;
using CasualPoker.View;
using CasualPoker.View.GameLoading;
using CasualPoker.View.GameLoading.Scene;
using CasualPoker.View.GameScroll;
using CasualPoker.View.SceneViews.MainMenu;
using CasualPoker.View.Windows.Modal;
using CasualPoker.View.Permanent;
using CasualPoker.View.SceneViews.Login;
using NorleTia.ErrorHandling;
using NorleTia.WinSystem;
using TinyJSON;
using UnityEngine;
using UnityEngine.SceneManagement;
using Debug = UnityEngine.Debug;
using Xunit;

namespace CasualPoker.Tests
{
    /// <summary>
    /// The start against the game server stand-in, the restarts after errors, ping and the connection
    /// indicator, and exception reports.
    /// </summary>
    public class StartTests : EngineScope
    {
        // ---- the start, end to end, against stubs/GameServer ----

        [Fact]
        public void StartReachesTheMainMenuAsANewUserThenAgainWithTheSavedToken()
        {
            // The using block kills the server even when an assertion fails. The JSON file passed
            // in is the state path the server is started with.
            using (var server = GameServerProcess.Start(Path.Combine(dataPath, "users.json")))
            {
                // On this first start there is no saved token, so the server creates a user. The
                // "user.create -> client.user.profile" output line below confirms it.
                MainController first = RunStartToMainMenu();
                int userId = first.userController.playerData.id;
                // These assertions check that the start received the game data and that the
                // controller's lookups by hero id, ability name, arena id and capsule id return
                // it.
                Assert.Equal(2, first.gameDataController.allHeroes.Count);
                Assert.Equal(Model.Ability.ERarity.Epic, first.gameDataController.GetAbilityData(2, "shield").rarity);
                Assert.Equal(500, first.gameDataController.GetAbilityData(2, "shield").buyPrice.value);
                Assert.Equal("Village", first.gameDataController.GetArenaById(1).title);
                Assert.Equal(6, first.gameDataController.GetCapsuleById(2).content.count);
                Assert.Equal(2, first.gameDataController.leagues.Length);
                Assert.Equal(30, first.gameDataController.settings.clanSettings.clanMembersLimit);
                Assert.Contains("user.create -> client.user.profile", server.Output());

                // a menu icon atlas loader whose bundle group has no bundles on this server still completes
                var atlasLoader = TestScene.Object<IconAtlasLoaderArenaBuyin>();
                // The flag is checked right after StartLoading with no frames in between, so
                // OnLoadComplete must be raised within that call.
                bool atlasesLoaded = false;
                atlasLoader.OnLoadComplete += l => atlasesLoaded = true;
                atlasLoader.StartLoading(first, MainViewController.instance.bundleGameManager);
                Assert.True(atlasesLoaded);

                // The program quits (its quit handler disposes the main controller) and starts again.
                first.Dispose();
                // The engine is reset so the second start runs as in a new process. Only the data
                // the program saved, including the token, carries over.
                EngineHost.Reset();

                MainController second = RunStartToMainMenu();
                // The same user id, together with the server's "user.login.byToken" line, shows
                // that the second start logged in with the token saved by the first.
                Assert.Equal(userId, second.userController.playerData.id);
                Assert.Contains("user.login.byToken -> client.user.profile", server.Output());
                second.Dispose();
            }
        }

        private MainController RunStartToMainMenu()
        {
            return RunStartToMainMenu(this);
        }

        /// <summary>
        /// The program's start until the main menu's scene has loaded, as in a new process: no MainViewController (nor
        /// its loader) and no audio controller are left from an earlier start in this one.
        /// </summary>
        internal static MainController RunStartToMainMenu(EngineScope engine)
        {
            // Static fields are cleared by reflection so that MainViewController.instance and the
            // audio container are rebuilt by this start.
            typeof(Singleton<MainViewController>).GetField("s_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            typeof(CPAudioController).GetField("s_container", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            // Creating the first scene makes a new MainViewController, whose mainLogicController
            // is read next.
            Launcher.Program.CreateFirstScene();
            MainController main = MainViewController.instance.mainLogicController;
            // The list is seeded with the current state because the subscription is added after
            // that state was entered. Without the seed, Init would be missing from the sequence.
            var states = new List<EGameState> { main.gameState };
            main.OnGameStateChanged += states.Add;
            // Frames are stepped until the main menu state is reached or FramesUntil gives up. On
            // failure, the message lists every state seen.
            bool reached = engine.FramesUntil(() => main.gameState == EGameState.MainMenu, 30f, 0.05f, 10);
            Assert.True(reached, "states: " + string.Join(", ", states));
            // The exact sequence is compared, so any extra state fails the test, for example a
            // Reset or a second Login.
            Assert.Equal(new[] { EGameState.Init, EGameState.SessionStart, EGameState.Login,
                EGameState.RequestAdditionalData, EGameState.MainMenu }, states);
            // The MainMenu state can come before the menu scene has finished loading, so the test
            // waits a second time for the active scene's name.
            Assert.True(engine.FramesUntil(() => SceneManager.GetActiveScene().name == MainMenuLoader.MAIN_MENU_SCENE_NAME, 30f, 0.05f, 10), "the menu scene loads");
            return main;
        }

        // ---- the main menu's badges and reminders; each pause closes the game on the server ----

        [Fact]
        public void TheMenuAttachesItsBadgesAndEachPauseSchedulesTheRemindersWithDataAndClosesTheGame()
        {
            using (var server = GameServerProcess.Start(Path.Combine(dataPath, "users.json")))
            {
                MainController main = RunStartToMainMenu();
                // These are the bottom-panel buttons the notifications controller is expected to
                // attach badges to.
                var names = new[] { "Bank", "Quests", "Clans", "RewardSequence" };
                // the bottom panel, as ScrollScreenController initializes it, and the menu's NotifsController
                var buttons = TestScene.Object<BottomPanelButtonController>();
                // The panel is tagged and given one params entry per name, so it has the buttons
                // the notifications controller looks for.
                buttons.gameObject.tag = "BottomPanelButtonController";
                buttons.Init(names.ToDictionary(n => n, n => new BottomPanelButtonParams()));
                var notifs = TestScene.Object<NotifsController>();
                // Two frames later, NotifsController has disabled itself. Each button's
                // "_notifParent" then holds exactly one child, its badge.
                Frames(2);
                Assert.False(notifs.enabled);
                Assert.All(names, n => Assert.Equal(1, buttons.GetButton(n).transform.Find("_notifParent").childCount));

                var scheduled = new List<string>();
                // The listener keeps the third space-separated word of each "[NotifController]
                // scheduled" line. For "[NotifController] scheduled 3 ...", Split(' ')[2] gives
                // "3".
                Application.LogCallback listen = (text, stack, type) => { if (text.StartsWith("[NotifController] scheduled")) scheduled.Add(text.Split(' ')[2]); };
                Application.logMessageReceived += listen;
                try
                {
                    // There are two rounds so the reminders are shown to be scheduled again on
                    // each pause. The server's game.close count must grow to 1, then to 2.
                    for (int pause = 1; pause <= 2; pause++)
                    {
                        // The ids are cleared each round, so only the current pause's reminders
                        // are compared.
                        scheduled.Clear();
                        EngineHost.SendApplicationPause(true);
                        EngineHost.SendApplicationPause(false);
                        // the league-finishing reminder keeps its first time; the free-capsule one has no capsule timers
                        Assert.Equal(new[] { "2", "3", "6" }, scheduled.OrderBy(id => id).ToArray());
                        // Counts the lines of the server output that start with "game.close".
                        // After pause n there must be exactly n of them.
                        Assert.True(FramesUntil(() => server.Output().Split('\n').Count(l => l.StartsWith("game.close")) == pause, 5f, 0.05f, 10));
                    }
                }
                finally
                {
                    // The handler is removed in finally so the static log event stops feeding this
                    // list even if an assertion failed.
                    Application.logMessageReceived -= listen;
                }
                main.Dispose();
            }
        }

        // ---- restart after a socket error or an urgent error ----

        [Fact]
        public void ADroppedConnectionShowsTheSocketErrorAndWhatTheGameSendsOrLogsAfterItThrowsNothingBack()
        {
            // A try/finally is used instead of using because the server is killed partway through.
            // Dispose calls Kill again, which skips a process that has already exited.
            var server = GameServerProcess.Start(Path.Combine(dataPath, "users.json"));
            try
            {
                MainController main = RunStartToMainMenu();
                var errorWindow = TestScene.Object<ErrorModalWindow>();
                var states = new List<EGameState>();
                main.OnGameStateChanged += states.Add;

                // Killing the server process drops the program's socket, which is what makes the
                // error window open.
                server.Kill();
                Assert.True(FramesUntil(() => WinManager.instance.IsWindowOpened(errorWindow.windowType), 10f, 0.05f, 10));
                // The last ModalWindowView under the window is taken, the one added most recently.
                Transform view = errorWindow.GetComponentsInChildren<ModalWindowView>().Last().transform;
                Assert.Equal("Connection to the server lost.", view.Find("_messageLabel").GetComponent<UILabel>().text);
                // a request and an error report (CPExceptionSender) go to the closed socket
                main.commandDispatcher.SendCommand(new GameCloseRequestDto());
                Debug.LogError("after the drop");

                // Index 1 is the restart button, the same index ErrorWindow.PressRestart uses.
                view.Find("_buttonsGrid").GetComponentsInChildren<ModalButton>()[1].OnButtonClick();
                // Only the first two states are checked, because with the server gone the start
                // cannot go on to SessionStart.
                Assert.Equal(new[] { EGameState.Reset, EGameState.Init }, states.Take(2));
                main.Dispose();
            }
            finally
            {
                server.Dispose();
            }
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void SocketErrorRestartsAtOnceRightAfterAResumeOtherwiseAfterTheErrorIsShown(bool justResumed)
        {
            // A fresh game sits in SessionStart, waiting for the server's answer.
            TestGame game = NewGame();
            Assert.Equal(EGameState.SessionStart, game.main.gameState);
            // The states are cleared so only those caused by the socket error are compared.
            game.states.Clear();
            if (justResumed)
            {
                EngineHost.SendApplicationPause(true);
                EngineHost.SendApplicationPause(false);
            }
            else
            {
                // Lets time pass so the socket error doesn't count as coming right after a start
                // or resume.
                Thread.Sleep(1100);
            }

            // Raises the error the same way a failing socket does.
            game.dispatcher.SocketError();

            if (!justResumed)
            {
                // When the error is not right after a resume, it is shown and nothing restarts
                // until the player presses Restart.
                Assert.Equal(new[] { ErrorWindow.Message(E_ErrorCode.Socket) }, game.errorView.shown);
                Assert.Empty(game.states);
                game.errorView.PressRestart();
            }
            else
            {
                Assert.Empty(game.errorView.shown);
            }
            // Both paths end the same way: one reset and a new start. That start sends
            // session.start a second time, the first having been sent when the game was made.
            Assert.Equal(new[] { EGameState.Reset, EGameState.Init, EGameState.SessionStart }, game.states);
            Assert.Equal(1, game.dispatcher.resets);
            Assert.Equal(2, game.dispatcher.AllSent("session.start").Count);
        }

        [Theory]
        [InlineData("client.error.game", 404, E_ErrorCode.ServerErrorGame)]
        [InlineData("client.error.exception", 500, E_ErrorCode.ServerErrorException)]
        [InlineData("client.error.infoUrgent", 100, E_ErrorCode.Maintenance)]
        [InlineData("client.error.infoUrgent", 101, E_ErrorCode.PlayingOnOtherDevice)]
        [InlineData("client.error.infoUrgent", 7, E_ErrorCode.Undefined)]
        public void ServerErrorIsShownAndTheGameRestartsWhenTheErrorIsClosed(string cmd, int code, E_ErrorCode shown)
        {
            TestGame game = NewGame();
            // Answering session.start moves the game to Login. It then sends user.login.byToken
            // carrying the saved token, "t1".
            game.dispatcher.Receive("client.session.start", "{\"sid\":\"s1\"}");
            Assert.Equal(EGameState.Login, game.main.gameState);
            Assert.Equal("t1", (string)game.dispatcher.AllSent("user.login.byToken")[0]["data"]["token"]);
            game.states.Clear();

            // Builds the error payload, for example code 404 gives {"code":404,"message":"test"}.
            game.dispatcher.Receive(cmd, "{\"code\":" + code + ",\"message\":\"test\"}");

            // An urgent info code with no mapping (7 here) shows nothing and leaves the game in
            // Login.
            if (shown == E_ErrorCode.Undefined)
            {
                Assert.Empty(game.errorView.shown);
                Assert.Equal(EGameState.Login, game.main.gameState);
                return;
            }
            Assert.Equal(new[] { ErrorWindow.Message(shown) }, game.errorView.shown);
            game.errorView.PressRestart();
            Assert.Equal(new[] { EGameState.Reset, EGameState.Init, EGameState.SessionStart }, game.states);
        }

        // ---- ping and the connection indicator ----

        [Fact]
        public void PingWithoutPongShowsTheBadConnectionBadgeUntilThePongThenAnErrorAfterTheTimeout()
        {
            TestGame game = NewGame();
            // The object stays inactive while the component is added and its placeholders are
            // filled. Unity defers the component's Awake and OnEnable until SetActive(true), by
            // which time its fields are set.
            var go = new GameObject("ConnectionIndicator");
            go.SetActive(false);
            var indicator = go.AddComponent<ConnectionIndicator>();
            Launcher.Placeholders.Fill(indicator);
            go.SetActive(true);
            indicator.Init(game.main.pingController);

            // Traced frame counts: after 101 frames one ping has been sent, and 51 more frames
            // without a pong give Warning and show the badge.
            Frames(101);
            Assert.Equal(1, game.dispatcher.pings);
            Assert.False(indicator.badConnectionView.activeSelf);
            Frames(51);
            Assert.Equal(EConnectionState.Warning, game.main.pingController.connectionState);
            Assert.True(indicator.badConnectionView.activeSelf);

            // A pong brings the state back to Connected and hides the badge. It relies on the ping
            // controller having subscribed to OnPongReceived.
            game.dispatcher.Pong();
            Assert.Equal(EConnectionState.Connected, game.main.pingController.connectionState);
            Assert.False(indicator.badConnectionView.activeSelf);

            // Another 101 frames send the second ping. With no pong, 151 more frames reach Error
            // and open the PingTimeout window.
            Frames(101);
            Assert.Equal(2, game.dispatcher.pings);
            Frames(151);
            Assert.Equal(EConnectionState.Error, game.main.pingController.connectionState);
            Assert.Equal(new[] { ErrorWindow.Message(E_ErrorCode.PingTimeout) }, game.errorView.shown);
        }

        // ---- exception reports ----

        [Fact]
        public void LoggedErrorsAreReportedToTheServerOneAfterAnother()
        {
            TestGame game = NewGame();
            // The logger reports through the game's exception sender. "3.4.10" is the version
            // expected back in every report.
            var logger = new CPExceptionLogger(game.main.exceptionSender, "3.4.10", 1, 15);
            logger.SetLogFilter(new DefLogFilter());
            try
            {
                // The session is started before any error is logged.
                game.dispatcher.Receive("client.session.start", "{\"sid\":\"s1\"}");

                // A plain log message is not reported. Only the exception and the error below are.
                Debug.Log("not an error");
                try { throw new InvalidOperationException("first"); }
                catch (InvalidOperationException e) { Debug.LogException(e); }
                for (int i = 0; i < 2; i++)
                    Debug.LogError("second"); // the same error again within the period is not sent

                // Only the first report is sent at this point. The next one waits until the server
                // answers this one with client.ok.
                List<ProxyObject> reports = game.dispatcher.AllSent("systemCommands.exceptions.add");
                Assert.Single(reports);
                Variant data = reports[0]["data"];
                Assert.Equal("3.4.10", (string)data["version"]);
                Assert.Equal("Exception", (string)data["type"]);
                Assert.Equal("InvalidOperationException: first", (string)data["message"]);
                // The stack trace of the logged exception includes this test method's name.
                Assert.Contains(nameof(LoggedErrorsAreReportedToTheServerOneAfterAnother), (string)data["stackTrace"]);

                game.dispatcher.Receive("client.ok", "{}");
                reports = game.dispatcher.AllSent("systemCommands.exceptions.add");
                Assert.Equal(2, reports.Count);
                Assert.Equal("Error", (string)reports[1]["data"]["type"]);
                Assert.Equal("second", (string)reports[1]["data"]["message"]);

                // After the second answer, nothing more is sent. The repeated "second" error was
                // never queued.
                game.dispatcher.Receive("client.ok", "{}");
                Assert.Equal(2, game.dispatcher.AllSent("systemCommands.exceptions.add").Count);
            }
            finally
            {
                // Disposing the logger stops it from handling later log messages in other tests.
                logger.Dispose();
            }
        }

        // ---- the program's MainController over a dispatcher the test owns ----

        private TestGame _game;

        /// <summary>
        /// The game is kept in _game so the fixture's Dispose stops it after the test.
        /// </summary>
        private TestGame NewGame()
        {
            return _game = new TestGame();
        }

        /// <summary>As the program's quit handler does: stops the controller (and its ping timer).</summary>
        public override void Dispose()
        {
            // Tests that never call NewGame leave _game null, so only the base cleanup runs for
            // them.
            if (_game != null)
                _game.Dispose();
            base.Dispose();
        }

        /// <summary>
        /// The program's MainController as MainViewController joins it (TestGameView), started over the ping server; the
        /// player's part is the error window.
        /// </summary>
        internal sealed class TestGame : IDisposable
        {
            public readonly PingServer dispatcher = new PingServer();
            public readonly List<EGameState> states = new List<EGameState>();
            public readonly TestGameView view;
            public readonly ErrorWindow errorView;

            public TestGame()
            {
                view = new TestGameView(dispatcher);
                errorView = new ErrorWindow();
                // States are recorded from construction on. By then TestGameView has already
                // started the game, so the states it passed through before this point are not in
                // the list.
                main.OnGameStateChanged += states.Add;
            }

            public MainController main => view.main;
            public ITokenSaver tokenSaver => view.tokenSaver;

            public void Dispose()
            {
                view.Dispose();
            }
        }

        /// <summary>The error window that ErrorView opens, recorded: the errors shown, and the player's "Restart".</summary>
        internal sealed class ErrorWindow
        {
            /// <summary>
            /// Registers a recording window under the ErrorWindow type, so what ErrorView opens is
            /// captured here instead of being drawn.
            /// </summary>
            private readonly RecordingWindow _window = RecordingWindow.Register(View.Windows.EWindowType.ErrorWindow);

            /// <summary>The messages shown.</summary>
            public string[] shown => _window.shown.Select(i => ((ModalInfo)i).data.message).ToArray();

            /// <summary>
            /// Builds the locale key from the enum name, for example Socket gives
            /// "ET_ERROR_MESSAGE_Socket", and returns its text.
            /// </summary>
            public static string Message(E_ErrorCode code) => Locale.GetText("ET_ERROR_MESSAGE_" + code);

            /// <summary>The player presses "Restart" on the error shown last.</summary>
            public void PressRestart()
            {
                ((ModalInfo)_window.info).data.buttons[1].callback();
            }
        }

        /// <summary>
        /// The start tests' server (bare, for the MainController): it answers pings when told and fails its socket
        /// as NetworkCommandDispatcher does.
        /// </summary>
        internal sealed class PingServer : TestServer, IPingSender
        {
            /// <summary>
            /// Counts SendPing calls. The ping test compares it after stepping frames.
            /// </summary>
            public int pings;

            /// <summary>
            /// The base server is built bare, meaning without the program's full server behaviour.
            /// </summary>
            public PingServer() : base(bare: true) { }

            /// <summary>
            /// Returning itself routes the ping controller's pings to this class and lets the test
            /// answer them with Pong.
            /// </summary>
            public override IPingSender pingSender { get { return this; } }

            public bool isActive { get { return true; } }

            public event Action OnPongReceived;

            public void SendPing()
            {
                pings++;
            }

            public void Pong()
            {
                OnPongReceived();
            }

            /// <summary>What NetworkCommandDispatcher does when its socket fails.</summary>
            public void SocketError()
            {
                // Passes the socket error code to the shared error handler, the path a real socket
                // failure takes.
                errorHandler.HandleError(E_ErrorCode.Socket);
            }
        }

        // ---- stubs/GameServer as a process ----

        internal sealed class GameServerProcess : IDisposable
        {
            /// <summary>
            /// Lines from the server's stdout and stderr are both collected in _output, in arrival
            /// order.
            /// </summary>
            private readonly Process _process;
            private readonly List<string> _output = new List<string>();

            public string url { get; private set; }

            private GameServerProcess(Process process, int port)
            {
                _process = process;
                // The URL targets loopback on the chosen port, at the "/ws-game-api" path the
                // program connects to.
                url = "ws://127.0.0.1:" + port + "/ws-game-api";
            }

            public string Output()
            {
                // The output handlers run on other threads, so reads and writes of _output take
                // the same lock.
                lock (_output) { return string.Join("\n", _output); }
            }

            /// <summary>
            /// Builds stubs/GameServer into a folder of its own (so no other build's output is touched), starts it on
            /// a free loopback port, waits for its "listening" line and points the program at it.
            /// </summary>
            public static GameServerProcess Start(string statePath)
            {
                string project = Path.Combine(RepoRoot(), "stubs", "GameServer", "GameServer.csproj");
                // The build output goes under the test's own base directory, so each test build
                // reuses one folder.
                string artifacts = Path.Combine(AppContext.BaseDirectory, "gameserver");
                Run("dotnet", "build \"" + project + "\" --artifacts-path \"" + artifacts + "\" -v q -nologo");
                // The path follows the artifacts layout of "dotnet build --artifacts-path": bin,
                // then the project name, then the configuration.
                string dll = Path.Combine(artifacts, "bin", "GameServer", "debug", "GameServer.dll");

                // Binding port 0 lets the operating system pick a free port, which is then passed
                // to the server as its first argument.
                int port = FreePort();
                var info = new ProcessStartInfo("dotnet", "\"" + dll + "\" " + port + " \"" + statePath + "\"")
                {
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    UseShellExecute = false
                };
                var server = new GameServerProcess(Process.Start(info), port);
                var listening = new ManualResetEventSlim();
                server._process.OutputDataReceived += (s, e) =>
                {
                    // A null Data marks the end of the stream and is not recorded.
                    if (e.Data == null) return;
                    lock (server._output) { server._output.Add(e.Data); }
                    // The wait below ends as soon as any line containing "listening" arrives.
                    if (e.Data.Contains("listening")) listening.Set();
                };
                server._process.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (server._output) { server._output.Add(e.Data); } };
                server._process.BeginOutputReadLine();
                server._process.BeginErrorReadLine();
                // If the server doesn't report listening within 30 seconds, it is stopped and its
                // output goes into the exception message.
                if (!listening.Wait(TimeSpan.FromSeconds(30)))
                {
                    server.Dispose();
                    throw new InvalidOperationException("GameServer did not start: " + server.Output());
                }
                // the setting that points the program at it
                Environment.SetEnvironmentVariable(NorleTia.Network.ServerURLInitializer.SERVER_URL_VARIABLE, server.url);
                ServerUrl.InitServerURL();
                return server;
            }

            public void Kill()
            {
                // Exited processes are skipped, so calling Kill and then Dispose is harmless. The
                // wait is capped at five seconds.
                if (!_process.HasExited)
                {
                    _process.Kill();
                    _process.WaitForExit(5000);
                }
            }

            public void Dispose()
            {
                Kill();
                _process.Dispose();
            }

            private static void Run(string file, string args)
            {
                var info = new ProcessStartInfo(file, args) { RedirectStandardOutput = true, UseShellExecute = false };
                using (Process p = Process.Start(info))
                {
                    // Stdout is read to the end before WaitForExit so a full pipe cannot block the
                    // build process.
                    string output = p.StandardOutput.ReadToEnd();
                    p.WaitForExit();
                    if (p.ExitCode != 0)
                        throw new InvalidOperationException(file + " " + args + " failed:\n" + output);
                }
            }

            private static int FreePort()
            {
                // Stopping the listener frees the port again, so the server can bind it right
                // after.
                var listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                int port = ((IPEndPoint)listener.LocalEndpoint).Port;
                listener.Stop();
                return port;
            }

            private static string RepoRoot([CallerFilePath] string thisFile = "")
            {
                // CallerFilePath supplies this source file's path at compile time. Going two
                // folders up from tests/CasualPoker.Tests reaches the repository root.
                return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(thisFile), "..", ".."));
            }
        }
    }
}
