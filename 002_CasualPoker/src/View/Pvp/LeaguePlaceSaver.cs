using System;
using CasualPoker.Storage;
using TinyJSON;
using UnityEngine;

namespace CasualPoker.View.Pvp
{
    /// <summary>
    /// Keeps one user's league place for one league list, cached in memory and stored in
    /// PlayerPrefs as JSON.
    /// </summary>
    public static class LeaguePlaceSaver
    {
        private static Data s_data;

        /// <summary>
        /// Returns null when nothing is saved or when the saved user or league list differs, so a
        /// new list never shows a stale movement.
        /// </summary>
        public static int? GetUserPlace(int userId, int leagueListId)
        {
            int? result = null;
            
            if (s_data == null)
            {
                s_data = Data.Load();
                // A missing or unreadable record falls back to an empty one, which only matches
                // user 0 in league list 0.
                if (s_data == null)
                {
                    s_data = new Data();
                }
            }

            if (s_data.userId == userId && s_data.leagueListId == leagueListId)
            {
                result = s_data.place;
            }

            return result;
        }

        public static void SaveUserPlace(int userId, int leagueListId, int place)
        {
            // Saving does not load first; it overwrites the whole record, since only one entry is
            // kept.
            if (s_data == null)
            {
                s_data = new Data();
            }

            s_data.userId = userId;
            s_data.leagueListId = leagueListId;
            s_data.place = place;
            s_data.Save();
        }

        private class Data
        {
            public int userId;
            public int leagueListId;
            public int place;

            public static Data Load()
            {
                Data result = null;

                // An empty or broken stored string throws inside the JSON parse; the warning is
                // logged and null is returned.
                try
                {
                    var json = PlayerPrefs.GetString(CookieKeys.LEAGUE_PLACE_SAVER_KEY, string.Empty);
                    result = JSON.Load(json).Make<Data>();
                }
                catch (Exception ex)
                {
                    Debug.LogWarning(ex.Message);
                }

                return result;
            }

            public void Save()
            {
                var json = JSON.Dump(this);
                PlayerPrefs.SetString(CookieKeys.LEAGUE_PLACE_SAVER_KEY, json);
            }
        }
    }
}
