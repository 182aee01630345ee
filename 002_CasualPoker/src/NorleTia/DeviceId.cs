/*
 * Gives this installation a lasting id, loaded from PlayerPrefs on first read or made and saved
 * then; later reads use the cached field.
 */
using System;
using UnityEngine;

namespace NorleTia
{
    /// <summary>
    /// An id for this installation: made once, then kept in PlayerPrefs.
    /// </summary>
    public static class DeviceId
    {
        private static string s_id;

        public static string id
        {
            get
            {
                if (s_id == null)
                {
                    string key = PathHelper.PrefixPref("deviceId");
                    s_id = PlayerPrefs.GetString(key, "");
                    // Empty counts as missing, so a new 32-hex-digit id is saved over it.
                    if (string.IsNullOrEmpty(s_id))
                    {
                        s_id = Guid.NewGuid().ToString("N");
                        PlayerPrefs.SetString(key, s_id);
                        PlayerPrefs.Save();
                    }
                }
                return s_id;
            }
        }
    }
}
