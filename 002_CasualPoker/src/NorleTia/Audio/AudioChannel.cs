using System;
using UnityEngine;

namespace NorleTia.Audio
{
    /// <summary>
    /// A channel that keeps what it is asked to play and its volume. There is no sound device, so
    /// nothing is heard and fades reach their volume at once. While the player has this kind of
    /// sound switched off, Play starts nothing.
    /// </summary>
    public class AudioChannel : IChannel
    {
        private const float FULL_VOLUME = 1f;

        private float _volume = FULL_VOLUME;
        private readonly Func<bool> _isOn;
        private AudioClip _currentClip;

        public AudioChannel(Func<bool> isOn)
        {
            _isOn = isOn;
        }

        public float volume
        {
            get { return _volume; }
        }

        public AudioClip currentClip
        {
            get { return _currentClip; }
        }

        public void Play(AudioClip clip, NewSoundBehaviour behaviour, bool loop, float delay)
        {
            if (!_isOn())
            {
                return;
            }

            // A parallel sound leaves the current one in place.
            if (behaviour == NewSoundBehaviour.PersonallyParallel && _currentClip != null)
            {
                return;
            }

            _currentClip = clip;
        }

        public void Stop()
        {
            _currentClip = null;
        }

        public void Mute(float fadeDuration)
        {
            _volume = 0f;
        }

        public void Unmute(float fadeDuration)
        {
            _volume = FULL_VOLUME;
        }

        public void FadeToVolume(float fadeDuration, float volume)
        {
            _volume = Mathf.Clamp01(volume);
        }
    }
}
