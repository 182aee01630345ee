/*
 * Scene behaviour that loads one named asset from one bundle, instantiates it under its own
 * transform and then reports completion. Subclasses may set the names in InitBundleAndAssetNames,
 * and again in InitBundleAndAssetNamesFallback, which runs only when the bundle manager lacks the
 * first bundle name. HandleLoadedObject sees the new object before completion is issued, and
 * OnDestroy disposes the loader, unloading the bundle.
 */
using System;
using CasualPoker.Logic.Controllers;
using CasualPoker.View.Bundles;
using CasualPoker.View.UIIcons;
using JetBrains.Annotations;
using UnityEngine;
using IAssetBundle = NorleTia.AssetsManager.IAssetBundle;

namespace CasualPoker.View.GameLoading.Scene
{
public abstract class SceneBundleAssetBehaviour : SceneBundleBehaviour
{

    private BundleAssetLoader _assetLoader;

    protected abstract string bundleName { get; }
    protected abstract string assetName { get; }

    public override void StartLoading(MainController mc, BundleGameManager bm)
    {
        InitBundleAndAssetNames(mc);
        // The names are read again after the fallback hook, so whatever that hook sets is what
        // gets loaded.
        if (!bm.ContainsBundle(bundleName)) {
            InitBundleAndAssetNamesFallback(mc);
        }
        
        try {
            var bundle = bm.GetBundle(bundleName);
            _assetLoader = new BundleAssetLoader(bundle, assetName, transform);
            _assetLoader.OnAssetInstantiated +=  LoadCompleteHandler;
            _assetLoader.LoadAndRetain();
        }
        catch(Exception ex) {
            Debug.LogException(ex);
        }

    }

    protected virtual void InitBundleAndAssetNames(MainController mc)
    {
    }

    protected virtual void InitBundleAndAssetNamesFallback(MainController mc)
    {
    }

    protected virtual void HandleLoadedObject(GameObject go)
    {
    }

    [UsedImplicitly]
    protected void OnDestroy()
    {
        if (_assetLoader != null)
        {
            _assetLoader.Dispose();
            _assetLoader = null;
        }
    }

    private void LoadCompleteHandler(GameObject go)
    {
        HandleLoadedObject(go);
        IssueOnLoadComplete();
    }
}
}
