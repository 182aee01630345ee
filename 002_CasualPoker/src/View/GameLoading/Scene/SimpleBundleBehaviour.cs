/*
 * Scene bundle behaviour whose bundle and asset names come straight from two public fields set in
 * the inspector; the name hooks are not overridden, so the fallback changes nothing.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.View.Bundles;
using CasualPoker.View.UIIcons;
using JetBrains.Annotations;
using UnityEngine;
using IAssetBundle = NorleTia.AssetsManager.IAssetBundle;

namespace CasualPoker.View.GameLoading.Scene
{
public class SimpleBundleBehaviour : SceneBundleAssetBehaviour
{
    public string bundle;
    public string asset;

    protected override string bundleName { get { return bundle;} }
    protected override string assetName { get { return asset;} }
}
}
