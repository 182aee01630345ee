namespace NorleTia.Audio
{
    /// <summary>
    /// The player's choice to hear sounds and music.
    /// </summary>
    public interface IUserAudioSettings
    {
        bool soundOn { get; set; }
        bool musicOn { get; set; }
    }
}
