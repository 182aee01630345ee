/*
 * Once the bundle is loaded, loads a ScriptableObject by name, instantiates a copy and raises
 * OnAssetInstantiated with it; any exception is logged.
 */
using System;
using NorleTia.AssetsManager;
using UnityEngine;

namespace CasualPoker.View.GameLoading.Scene {

public class ScriptableObjectAssetLoader : BaseBundleLoader {

    public event Action<ScriptableObject> OnAssetInstantiated;

    public ScriptableObjectAssetLoader(IAssetBundle bundle, string assetName) : base(bundle, assetName)
    {
    }

    protected override void OnLoadComplete(IAssetBundle bundle)
    {
        // Skips the work when the loader was disposed before completion.
        if (_bundle == null)
            return;

        try {
            var prefab = _bundle.assetBundle.LoadAsset<ScriptableObject>(_assetName);
            var so = GameObject.Instantiate(prefab);
            OnAssetInstantiated.Fire(so);
        } catch (Exception ex) {
            Debug.LogException(ex);
        }
    }
}
}
