/*
 * Checks that reaching the main menu plays the MainMenu clip on the music channel while a game
 * server process runs on the users.json data. It also checks that turning the user's music setting
 * off clears the clip and turning it back on restarts the same clip.
 */
using System.IO;
using CasualPoker.Audio;
using CasualPoker.Logic.Controllers;
using NorleTia.Audio;
using Xunit;

namespace CasualPoker.Tests
{
    /// <summary>Sound per game event: CPAudioController on the MainController, joined by MainViewController at the start.</summary>
    public class AudioTests : EngineScope
    {
        [Fact]
        public void TheMainMenuStartsItsMusicAndTheMusicSwitchStopsItAndStartsItAgain()
        {
            using (StartTests.GameServerProcess.Start(Path.Combine(dataPath, "users.json")))
            {
                MainController main = StartTests.RunStartToMainMenu(this);
                Assert.Equal("MainMenu", CPAudioController.musicChannel.currentClip?.name);

                // Only the setting changes here, with no call to the audio controller, yet the
                // clip is expected to go and come back.
                AudioSystem<EChannel>.userAudioSettings.musicOn = false;
                Assert.Null(CPAudioController.musicChannel.currentClip);
                AudioSystem<EChannel>.userAudioSettings.musicOn = true;
                Assert.Equal("MainMenu", CPAudioController.musicChannel.currentClip?.name);
                main.Dispose();
            }
        }
    }
}
