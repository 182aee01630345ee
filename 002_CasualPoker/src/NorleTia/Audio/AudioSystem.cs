namespace NorleTia.Audio
{
    /// <summary>
    /// The audio system for channel tags of type T: its channels, the player's settings and the
    /// game's implementation given to Init. Channels and settings are there before Init, so
    /// callers can use them while the game has no audio set up.
    /// </summary>
    public static class AudioSystem<T>
    {
        private static readonly ChannelsCollection<T> s_channelsCollection = new ChannelsCollection<T>();
        private static readonly IUserAudioSettings s_userAudioSettings = new UserAudioSettings(s_channelsCollection.ApplySwitches);
        private static AudioSystemImplementation<T> s_implementation;

        public static ChannelsCollection<T> channelsCollection
        {
            get { return s_channelsCollection; }
        }

        public static IUserAudioSettings userAudioSettings
        {
            get { return s_userAudioSettings; }
        }

        public static void Init(AudioSystemImplementation<T> implementation)
        {
            s_implementation = implementation;
        }

        /// <summary>
        /// Whether the player's settings let the channel of this tag be heard. Before Init every
        /// channel counts as a sound channel.
        /// </summary>
        public static bool IsChannelOn(T tag)
        {
            var isMusic = s_implementation != null && s_implementation.IsMusicChannel(tag);
            return isMusic ? s_userAudioSettings.musicOn : s_userAudioSettings.soundOn;
        }
    }
}
