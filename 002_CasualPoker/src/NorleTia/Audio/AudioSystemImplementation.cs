namespace NorleTia.Audio
{
    /// <summary>
    /// The game's part of the audio system: which of its channels carry music (switched by the
    /// music setting) rather than sounds (switched by the sound setting).
    /// </summary>
    public abstract class AudioSystemImplementation<T>
    {
        public abstract bool IsMusicChannel(T tag);
    }
}
