using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace NorleTia.Audio
{
    /// <summary>
    /// A channel that plays on an engine audio source of its own and keeps its volume; fades reach
    /// their volume at once. While the player has this kind of sound switched off, the channel is
    /// stopped and Play only sets what it plays; switched on again, a looped clip plays again.
    /// </summary>
    public class AudioChannel : IChannel
    {
        private const float FULL_VOLUME = 1f;

        private float _volume = FULL_VOLUME;
        private readonly string _name;
        private readonly Func<bool> _isOn;
        private AudioSource _source;

        public AudioChannel(string name, Func<bool> isOn)
        {
            _name = name;
            _isOn = isOn;
        }

        /// <summary>
        /// The source, on an object named after the channel that outlives scene loads; made again
        /// once the engine has destroyed it.
        /// </summary>
        private AudioSource source
        {
            get
            {
                if (_source == null)
                {
                    var go = new GameObject(_name);
                    Object.DontDestroyOnLoad(go);
                    _source = go.AddComponent<AudioSource>();
                }

                return _source;
            }
        }

        public float volume
        {
            get { return _volume; }
        }

        public AudioClip currentClip
        {
            get { return source.isPlaying ? source.clip : null; }
        }

        public void Play(AudioClip clip, NewSoundBehaviour behaviour, bool loop, float delay)
        {
            // A parallel sound leaves the current one in place.
            if (behaviour == NewSoundBehaviour.PersonallyParallel && source.isPlaying)
            {
                if (_isOn())
                {
                    source.PlayOneShot(clip);
                }

                return;
            }

            source.clip = clip;
            source.loop = loop;
            if (_isOn())
            {
                source.PlayDelayed(delay);
            }
        }

        public void Stop()
        {
            source.Stop();
            source.clip = null;
        }

        /// <summary>
        /// Follows the player's switch: off stops the channel, on plays its looped clip again.
        /// </summary>
        public void ApplySwitch()
        {
            if (!_isOn())
            {
                source.Stop();
            }
            else if (source.loop && source.clip != null && !source.isPlaying)
            {
                source.Play();
            }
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
