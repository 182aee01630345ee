using System.Collections.Generic;

namespace NorleTia.Audio
{
    /// <summary>
    /// One channel per tag, made the first time the tag is asked for.
    /// </summary>
    public class ChannelsCollection<T>
    {
        private readonly Dictionary<T, AudioChannel> _channels = new Dictionary<T, AudioChannel>();

        public IChannel GetChannel(T tag)
        {
            AudioChannel channel;
            if (!_channels.TryGetValue(tag, out channel))
            {
                channel = new AudioChannel(() => AudioSystem<T>.IsChannelOn(tag));
                _channels.Add(tag, channel);
            }

            return channel;
        }
    }
}
