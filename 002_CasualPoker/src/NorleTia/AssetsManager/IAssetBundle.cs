using System;

namespace NorleTia.AssetsManager
{
    /// <summary>
    /// One asset bundle. Users retain it while they need its assets and call Unload once for each
    /// retain; the assets go when the last one is released.
    /// </summary>
    public interface IAssetBundle
    {
        AssetBundleInfo info { get; }

        /// <summary>
        /// The bundle is on the device, so loading it needs no download.
        /// </summary>
        bool isBundleCached { get; }

        /// <summary>
        /// The bundle is loaded and its assets can be read.
        /// </summary>
        bool isCompleted { get; }

        /// <summary>
        /// The assets; null while the bundle is not loaded.
        /// </summary>
        BundleAssets assetBundle { get; }

        /// <summary>
        /// Adds a user to a loaded bundle.
        /// </summary>
        void Retain();

        /// <summary>
        /// Loads the bundle if needed, adds a user and then calls onComplete.
        /// </summary>
        void LoadAndRetain(Action<IAssetBundle> onComplete);

        /// <summary>
        /// Releases one user.
        /// </summary>
        void Unload();
    }
}
