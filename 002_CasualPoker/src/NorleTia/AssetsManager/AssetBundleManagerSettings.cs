using System;

namespace NorleTia.AssetsManager
{
    /// <summary>
    /// The settings of the bundles: the app version.
    /// </summary>
    [Serializable]
    public class AssetBundleManagerSettings
    {
        public string appVersion;
    }
}
