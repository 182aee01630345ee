/*
 * A bundle with nothing to download that counts its users. LoadAndRetain makes the placeholder
 * asset holder if there is none and adds a user. Unload drops one user and destroys the assets
 * with the last one, so a later load starts from a new, empty holder.
 */
using System;

namespace NorleTia.AssetsManager
{
    /// <summary>
    /// A bundle with nothing to download: it counts as cached, loads at once and gives blank
    /// placeholder assets.
    /// </summary>
    public class PlaceholderAssetBundle : IAssetBundle
    {
        private readonly AssetBundleInfo _info;
        private BundleAssets _assets;
        private int _retainCount;

        public PlaceholderAssetBundle(string name)
        {
            _info = new AssetBundleInfo(name, 0, string.Empty);
        }

        public AssetBundleInfo info
        {
            get { return _info; }
        }

        public bool isBundleCached
        {
            get { return true; }
        }

        public bool isCompleted
        {
            // True from the first LoadAndRetain until the Unload that brings the count back to
            // zero.
            get { return _assets != null; }
        }

        public BundleAssets assetBundle
        {
            get { return _assets; }
        }

        public void Retain()
        {
            _retainCount++;
        }

        public void LoadAndRetain(Action<IAssetBundle> onComplete)
        {
            if (_assets == null)
            {
                _assets = new BundleAssets();
            }

            // The count rises before the callback, so the callback can call Unload at once without
            // the count falling below zero.
            _retainCount++;
            onComplete.Fire(this);
        }

        public void Unload()
        {
            // Extra Unload calls beyond the retains are ignored, so the count never goes negative.
            if (_retainCount == 0)
            {
                return;
            }

            _retainCount--;
            // For example, two LoadAndRetain calls then two Unload calls take the count 2, 1, 0;
            // only the last one destroys the placeholders.
            if (_retainCount == 0 && _assets != null)
            {
                _assets.Unload();
                _assets = null;
            }
        }
    }
}
