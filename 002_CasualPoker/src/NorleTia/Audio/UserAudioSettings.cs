using System;
using UnityEngine;

namespace NorleTia.Audio
{
    /// <summary>
    /// Sound and music switches kept in PlayerPrefs; both are on until the player turns them off.
    /// Each change is handed on, so that the channels follow it.
    /// </summary>
    public class UserAudioSettings : IUserAudioSettings
    {
        private const string SOUND_ON_KEY = "NorleTia.Audio.soundOn";
        private const string MUSIC_ON_KEY = "NorleTia.Audio.musicOn";

        private readonly Action _onChanged;

        public UserAudioSettings(Action onChanged)
        {
            _onChanged = onChanged;
        }

        public bool soundOn
        {
            get { return PlayerPrefs.GetInt(SOUND_ON_KEY, 1) == 1; }
            set { Set(SOUND_ON_KEY, value); }
        }

        public bool musicOn
        {
            get { return PlayerPrefs.GetInt(MUSIC_ON_KEY, 1) == 1; }
            set { Set(MUSIC_ON_KEY, value); }
        }

        private void Set(string key, bool value)
        {
            PlayerPrefs.SetInt(key, value ? 1 : 0);
            PlayerPrefs.Save();
            _onChanged();
        }
    }
}
