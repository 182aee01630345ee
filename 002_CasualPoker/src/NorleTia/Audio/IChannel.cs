using UnityEngine;

namespace NorleTia.Audio
{
    /// <summary>
    /// One audio channel: the sound it plays and its volume (0..1).
    /// </summary>
    public interface IChannel
    {
        float volume { get; }

        /// <summary>
        /// The clip the channel is playing; null when stopped.
        /// </summary>
        AudioClip currentClip { get; }

        void Play(AudioClip clip, NewSoundBehaviour behaviour, bool loop, float delay);
        void Stop();

        /// <summary>
        /// Fades the channel to silence over the given seconds.
        /// </summary>
        void Mute(float fadeDuration);

        /// <summary>
        /// Fades the channel back to full volume over the given seconds.
        /// </summary>
        void Unmute(float fadeDuration);

        void FadeToVolume(float fadeDuration, float volume);
    }
}
