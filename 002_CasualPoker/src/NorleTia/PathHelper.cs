using UnityEngine;

namespace NorleTia
{
    public static class PathHelper
    {
        /// <summary>
        /// PlayerPrefs key under the application's identifier, e.g. "com.studio.game.lastBuyIn".
        /// </summary>
        public static string PrefixPref(string name)
        {
            return Application.identifier + "." + name;
        }
    }
}
