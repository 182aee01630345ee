using System.Collections.Generic;
using CasualPoker.Audio;
using NorleTia.Audio;
using UnityEngine;
using Xunit;

namespace CasualPoker.Tests
{
    public class AudioTests : EngineScope
    {
        private static readonly AudioClip s_tap = new AudioClip();
        private static readonly AudioClip s_win = new AudioClip();

        /// <summary>The controller is static and inits once per process, as the game does at start.</summary>
        static AudioTests()
        {
            var container = ScriptableObject.CreateInstance<AudioContainer>();
            container.content = new List<AudioChannelTag>
            {
                new AudioChannelTag
                {
                    channel = EChannel.Event, suppressException = true,
                    audioSourceTags = new List<AudioClipTag>
                    {
                        new AudioClipTag { tag = EEventTag.MenuTap, clip = s_tap },
                        new AudioClipTag { tag = EEventTag.BattleFcrTap, clip = s_win },
                    }
                },
            };
            CPAudioController.Init(null, container);
        }

        [Fact]
        public void EventSoundPlaysItsClipUnlessSoundIsSwitchedOff()
        {
            CPAudioController.eventChannel.Stop();
            CPAudioController.PlayEvent(EEventTag.MenuTap);
            Assert.Same(s_tap, CPAudioController.eventChannel.currentClip);

            CPAudioController.PlayEventParallel(EEventTag.BattleFcrTap);
            Assert.Same(s_tap, CPAudioController.eventChannel.currentClip);
            CPAudioController.PlayEvent(EEventTag.BattleFcrTap);
            Assert.Same(s_win, CPAudioController.eventChannel.currentClip);

            CPAudioController.eventChannel.Stop();
            AudioSystem<EChannel>.userAudioSettings.soundOn = false;
            CPAudioController.PlayEvent(EEventTag.MenuTap);
            Assert.Null(CPAudioController.eventChannel.currentClip);
        }
    }
}
