/*
 * Once the bundle is loaded, takes the UITexture of a named prefab and copies its texture onto the
 * existing child of the given transform that carries the prefab's name. It then activates that
 * child and reports it through OnAssetInstantiated; nothing is instantiated here, and any
 * exception is logged.
 */
using System;
using NorleTia.AssetsManager;
using UnityEngine;

namespace CasualPoker.View.GameLoading.Scene {

public class BundleAssetUITextureLoader : BaseBundleLoader {

    public event Action<GameObject> OnAssetInstantiated;

    private readonly Transform _trans;

    public BundleAssetUITextureLoader(IAssetBundle bundle, string assetName, Transform trans) : base(bundle, assetName)
    {
        _trans = trans;
    }

    protected override void OnLoadComplete(IAssetBundle bundle)
    {
        if (_bundle == null)
            return;

        try {
            var prefab = _bundle.assetBundle.LoadAsset<GameObject>(_assetName);
            UITexture sprite = prefab.GetComponent<UITexture>();
            // The UITexture is looked up on the prefab root first, then in its children.
            if (sprite == null)
                sprite = prefab.GetComponentInChildren<UITexture>();

            // Берём уже сущесвующий в ресурсах
            var avatarObj = _trans.Find(prefab.name);
            UITexture currentAvatar = avatarObj.GetComponent<UITexture>();
            avatarObj.GetComponent<UITexture>().mainTexture = sprite.mainTexture;

            avatarObj.gameObject.SetActive(true);
            OnAssetInstantiated.Fire(avatarObj.gameObject);
        } catch (Exception ex) {
            Debug.LogException(ex);
        }
    }
}

}
