/*
 * Once the bundle is loaded, loads a GameObject prefab by name, instantiates it under the given
 * transform and raises OnAssetInstantiated with the instance; any exception along the way is
 * logged.
 */
using System;
using NorleTia.AssetsManager;
using UnityEngine;

namespace CasualPoker.View.GameLoading.Scene {

public class BundleAssetLoader : BaseBundleLoader {

    public event Action<GameObject> OnAssetInstantiated;

    private readonly Transform _trans;

    public BundleAssetLoader(IAssetBundle bundle, string assetName, Transform trans) : base(bundle, assetName)
    {
        _trans = trans;
    }

    protected override void OnLoadComplete(IAssetBundle bundle)
    {
        if (_bundle == null)
            return;

        try {
            var prefab = _bundle.assetBundle.LoadAsset<GameObject>(_assetName);
            // With worldPositionStays set to false, the instance keeps the prefab's local
            // position, rotation and scale under the parent.
            var go = GameObject.Instantiate(prefab, _trans, false);
            OnAssetInstantiated.Fire(go);
        } catch (Exception ex) {
            Debug.LogException(ex);
        }
    }
}

}
