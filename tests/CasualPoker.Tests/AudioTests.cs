using System;
using System.IO;
using CasualPoker.Audio;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.States;
using CasualPoker.Network;
using CasualPoker.View;
using NorleTia.Audio;
using NorleTia.Network;
using Xunit;

namespace CasualPoker.Tests
{
    /// <summary>Sound per game event (job 22): CPAudioController on the MainController, joined by MainViewController at the start.</summary>
    public class AudioTests : EngineScope
    {
        [Fact]
        public void TheMainMenuStartsItsMusicAndTheMusicSwitchStopsItAndStartsItAgain()
        {
            using (var server = StartTests.GameServerProcess.Start(Path.Combine(dataPath, "users.json")))
            {
                Environment.SetEnvironmentVariable(ServerURLInitializer.SERVER_URL_VARIABLE, server.url);
                ServerUrl.InitServerURL();
                Launcher.Program.CreateFirstScene();
                MainController main = MainViewController.instance.mainLogicController;
                Assert.Null(CPAudioController.musicChannel.currentClip);

                Assert.True(FramesUntil(() => main.gameState == EGameState.MainMenu, 30f, 0.05f, 10));
                Assert.Equal("MainMenu", CPAudioController.musicChannel.currentClip?.name);

                AudioSystem<EChannel>.userAudioSettings.musicOn = false;
                Assert.Null(CPAudioController.musicChannel.currentClip);
                AudioSystem<EChannel>.userAudioSettings.musicOn = true;
                Assert.Equal("MainMenu", CPAudioController.musicChannel.currentClip?.name);
                main.Dispose();
            }
        }
    }
}
