/*
 * Base for loaders bound to one asset bundle and asset name: LoadAndRetain retains the bundle and
 * hands it to OnLoadComplete, and Dispose unloads it.
 */
using NorleTia.AssetsManager;

namespace CasualPoker.View.GameLoading.Scene {

public abstract class BaseBundleLoader : System.IDisposable {

    protected readonly string _assetName;

    protected IAssetBundle _bundle;

    protected BaseBundleLoader(IAssetBundle bundle, string assetName) {
        _bundle = bundle;
        _assetName = assetName;
    }

    protected abstract void OnLoadComplete(IAssetBundle bundle);

    public void LoadAndRetain()
    {
        // A bundle that is already loaded is retained and handled synchronously, within this call.
        if (_bundle.isCompleted)
        {
            _bundle.Retain();
            OnLoadComplete(_bundle);
        }
        else
        {
            _bundle.LoadAndRetain(OnLoadComplete);
        }
    }

    public void Dispose()
    {
        if (_bundle != null)
        {
            _bundle.Unload();
            _bundle = null;
        }
    }
}

}
