using System;

namespace NorleTia.AssetsManager
{
    /// <summary>
    /// Where the bundles come from: the address of the bundle list, the server folder of the
    /// bundles, the local cache folder and the app version.
    /// </summary>
    [Serializable]
    public class AssetBundleManagerSettings
    {
        public string manifestUrl;
        public string bundlesUrl;
        public string cacheFolder;
        public string appVersion;
    }
}
