namespace CasualPoker.Audio
{
    /// <summary>
    /// Audio channels: the looped music, one-shot event sounds, and optional looped event sounds.
    /// </summary>
    public enum EChannel
    {
        Background = 0,
        Event = 1,
        EventOptional = 2
    }
}
