using NorleTia.Loading;

namespace NorleTia.AssetsManager
{
    /// <summary>
    /// Brings one bundle onto the device while the game runs: a bundle not yet cached is loaded
    /// once and released again, which leaves it cached. A cached bundle is done at once.
    /// </summary>
    public class BundleInGameLoader : BaseLoader
    {
        private IAssetBundle _bundle;

        public BundleInGameLoader(IAssetBundle bundle)
        {
            _bundle = bundle;
        }

        public override void StartLoad()
        {
            if (_bundle.isBundleCached)
            {
                SetDone();
            }
            else
            {
                _bundle.LoadAndRetain(OnBundleLoaded);
            }
        }

        private void OnBundleLoaded(IAssetBundle bundle)
        {
            bundle.Unload();
            SetDone();
        }

        protected override void ClearAll()
        {
            _bundle = null;
        }
    }
}
