/*
 * Passes the address unchanged to Unity's Application.OpenURL.
 */
using UnityEngine;

namespace NorleTia.Utils
{
    public static class URLUtil
    {
        public static void OpenURL(string url)
        {
            Application.OpenURL(url);
        }
    }
}
