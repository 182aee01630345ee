using System;
using System.Collections.Generic;
using UnityEngine;

namespace CasualPoker.Audio
{
    [Serializable]
    public class AudioChannelTag
    {
        public EChannel channel;
        public List<AudioClipTag> audioSourceTags;
        public bool suppressException;

        public AudioClip GetSourceByTag(EEventTag tag)
        {
            if (tag == EEventTag.Unknown)
            {
                return null;
            }

            foreach (var eventSource in audioSourceTags)
            {
                if (eventSource.tag == tag)
                {
                    return eventSource.clip;
                }
            }

            if (!suppressException)
            {
                Debug.LogException(new Exception("[AudioChannelTag] No such clip in collection " + tag));
            }
            else
            {
#if DEBUG
                Debug.LogWarningFormat("[AudioChannelTag] Clip missing in channel {0}  tag {1}", channel, tag);
#endif
            }
            return null;
        }
    }

    [Serializable]
    public class AudioClipTag
    {
        public EEventTag tag;
        public AudioClip clip;
    }
}
