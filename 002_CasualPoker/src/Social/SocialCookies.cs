/*
 * Keeps two things in PlayerPrefs. One is the set of social networks that have completed a first
 * init, stored as names under one key. The other is whether the player joined the group, stored as
 * an int flag where 1 means joined.
 */
using UnityEngine;
using CasualPoker.Storage;

using CasualPoker.Logic;

namespace CasualPoker.Social
{
    public class SocialCookies : CookieStringSet
    {

        public static bool WasInit(SNNames snName)
        {
			return CookieStringSet.Contains(CookieKeys.SOCIAL_FIRST_INIT, snName.ToString());
        }

        public static void SetInit(SNNames snName)
        {
			// Save runs only when the name is newly added. SetGroupJoined sets its flag without
			// calling Save.
			if (CookieStringSet.Add(CookieKeys.SOCIAL_FIRST_INIT, snName.ToString()))
                PlayerPrefs.Save();
        }

		public static bool WasGroupJoin() {
            return PlayerPrefs.GetInt(CookieKeys.SOCIAL_GROUP_JOINED, 0) == 1;
        }
        
		public static void SetGroupJoined() {
            PlayerPrefs.SetInt(CookieKeys.SOCIAL_GROUP_JOINED, 1);
        }
    }
}
