/*
 * Defines two assets made in the editor: a container that maps each audio channel to its tagged
 * clips, and a set of tunable volume and timing values. Channel lookup scans the list in order, so
 * if a channel appears twice the first entry wins.
 */
using System;
using System.Collections.Generic;
using CasualPoker.Logic.Controllers;
using UnityEngine;

namespace CasualPoker.Audio
{
    [CreateAssetMenu(fileName = "AudioContainer", menuName = "Casual Poker/AudioContainer")]
    public class AudioContainer : ScriptableObject
    {
        public List<AudioChannelTag> content;

        public AudioChannelTag GetChannelContent(EChannel channel)
        {
            foreach (var audioChannelTag in content)
            {
                if (audioChannelTag.channel == channel)
                {
                    return audioChannelTag;
                }
            }
            // A missing channel is logged, not thrown, and the caller receives null.
            Debug.LogException(new Exception("[AudioContainer] No such channel in container " + channel));
            return null;
        }
    }

    [CreateAssetMenu(fileName = "AudioCustomSettings", menuName = "Casual Poker/AudioCustomSettings")]
    public class AudioCustomSettings : ScriptableObject
    {
        public float importantWindowMusicVolume;
        public float importantWindowMusicFadeDuration;
        public float rewardAbilityTurnDelay;
        public float lockCardUserDelay;
        public float cardApplyDelay;
    }
}
