namespace NorleTia.Audio
{
    /// <summary>
    /// What a channel does with the sound it is playing when a new one starts.
    /// </summary>
    public enum NewSoundBehaviour
    {
        /// <summary>
        /// The new sound replaces the current one.
        /// </summary>
        StopCurrent,

        /// <summary>
        /// The new sound plays alongside; the current one goes on.
        /// </summary>
        PersonallyParallel
    }
}
