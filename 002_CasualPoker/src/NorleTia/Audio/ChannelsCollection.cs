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
                channel = new AudioChannel(tag.ToString(), () => AudioSystem<T>.IsChannelOn(tag));
                _channels.Add(tag, channel);
            }

            return channel;
        }

        /// <summary>
        /// Each channel follows the player's switches after one of them has changed.
        /// </summary>
        public void ApplySwitches()
        {
            foreach (var channel in _channels.Values)
            {
                channel.ApplySwitch();
            }
        }
    }
}
