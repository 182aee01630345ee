using UnityEngine;

namespace NorleTia.Utils
{
    public static class URLUtil
    {
        /// <summary>
        /// Outside a device there is no browser to hand the address to, so it is written to the log.
        /// </summary>
        public static void OpenURL(string url)
        {
            Debug.Log("[URLUtil] open url: " + url);
        }
    }
}
