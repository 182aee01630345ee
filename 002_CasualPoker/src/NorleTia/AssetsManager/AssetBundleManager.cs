using System;
using UnityEngine;

namespace NorleTia.AssetsManager
{
    /// <summary>
    /// The bundle manager. No bundles exist outside Unity, so nothing is downloaded: Init succeeds
    /// at once, and each bundle asked for is a blank placeholder that loads at once.
    /// </summary>
    public class AssetBundleManager : IABManagerManualInit
    {
        private readonly AssetBundleCatalog _bundles = new AssetBundleCatalog();
        private bool _isInitialized;

        /// <param name="host">The object whose coroutines would run downloads.</param>
        /// <param name="settings">May be null: nothing is read from it here.</param>
        public AssetBundleManager(MonoBehaviour host, AssetBundleManagerSettings settings)
        {
        }

        public AssetBundleCatalog allBundles
        {
            get { return _bundles; }
        }

        public bool initInProgress
        {
            get { return false; }
        }

        public bool isInitialized
        {
            get { return _isInitialized; }
        }

        public void Init(IErrorHandlingPolicy policy, Action onComplete)
        {
            _isInitialized = true;
            policy.OnInitSuccess();
            onComplete.Fire();
        }
    }
}
