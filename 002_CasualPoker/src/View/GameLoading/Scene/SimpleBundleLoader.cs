/*
 * Bundle loader with no asset name that only forwards the loaded bundle to LoadCompleteEvent
 * subscribers.
 */
using System;
using NorleTia.AssetsManager;

namespace CasualPoker.View.GameLoading.Scene {

public class SimpleBundleLoader : BaseBundleLoader
{
    public event Action<IAssetBundle> LoadCompleteEvent;

    public SimpleBundleLoader(IAssetBundle bundle) : base(bundle, null) {
    }

    protected override void OnLoadComplete(IAssetBundle bundle)
    {
        LoadCompleteEvent.Fire(bundle);
    }
}

}
