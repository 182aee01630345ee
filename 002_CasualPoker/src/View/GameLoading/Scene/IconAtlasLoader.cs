/*
 * Loads every bundle of one bundle group, narrowed by the subclass's filter ids, and collects each
 * UIAtlas found on the bundles' GameObjects. Once all bundles have reported, it registers them as
 * one atlas binder under the icon group with the main view controller's icons, then signals
 * scene-bundle completion. One SimpleBundleLoader per bundle feeds LoadCompleteHandler, which
 * counts completions against the loader list. OnDestroy unregisters the binder and disposes the
 * loaders, unloading their bundles, and subclasses supply only the two group names and the filter.
 */
using System.Collections.Generic;
using System.Linq;
using NorleTia.AssetsManager;
using CasualPoker.Logic.Controllers;
using CasualPoker.View.Bundles;
using CasualPoker.View.UIIcons;
using JetBrains.Annotations;
using UnityEngine;
using IAssetBundle = NorleTia.AssetsManager.IAssetBundle;

namespace CasualPoker.View.GameLoading.Scene
{

public abstract class IconAtlasLoader : SceneBundleBehaviour
{

    private List<SimpleBundleLoader> _loaders;
    private List<UIAtlas> _atlases;
    private int _loadedCount;

    private BinderAtlasBase _binder;

    protected abstract string iconGroup { get; }
    protected abstract string bundleGroup { get; }
    protected abstract string[] GetFilterIds(MainController mc);
    

    public override void StartLoading(MainController mc, BundleGameManager bm)
    {
        var filterIds = GetFilterIds(mc);

        var bundles = bm.GetGroupBundles(bundleGroup, filterIds).ToArray();
        _loaders = new List<SimpleBundleLoader>(bundles.Length);
        _atlases = new List<UIAtlas>(bundles.Length);

        // With an empty group no handler ever runs, so StartLoading registers the binder and
        // issues completion itself.
        if (bundles.Length == 0)
        {
            RegisterBinderAndComplete();
            return;
        }

        // All loaders are created and listed before any of them starts, because an already loaded
        // bundle completes synchronously inside LoadAndRetain. With three cached bundles started
        // one by one, the first handler would compare a count of 1 against a list of 1 and
        // register the binder too early.
        foreach (var bundle in bundles)
        {
            var dataLoader = new SimpleBundleLoader(bundle);
            dataLoader.LoadCompleteEvent += LoadCompleteHandler;
            _loaders.Add(dataLoader);
        }

        try
        {
            _loaders.ForEach(l => l.LoadAndRetain());
        }
        catch (System.Exception ex)
        {
            Debug.LogException(ex);
        }
    }

    [UsedImplicitly]
    protected void OnDestroy()
    {
        // Null when StartLoading never ran, so there is nothing to release.
        if (_loaders == null)
            return;

        if (_binder != null)
            Singleton<MainViewController>.instance.icons.Unregister(_binder);

        _loaders.ForEach(l => l.Dispose());
        _loaders = null;
    }

    private void LoadCompleteHandler(IAssetBundle bundle)
    {
        _loadedCount++;

        var assets = bundle.assetBundle.LoadAllAssets<GameObject>();
        foreach (var asset in assets)
        {
            var atlas = asset.GetComponent<UIAtlas>();
            if (atlas != null)
                _atlases.Add(atlas);
        }

        // Completion runs when the last of the started loaders reports; atlases end up in
        // completion order.
        if (_loadedCount >= _loaders.Count)
        {
            RegisterBinderAndComplete();
        }
    }

    private void RegisterBinderAndComplete()
    {
        _binder = new BinderAtlasBase(iconGroup, _atlases.ToArray());
        Singleton<MainViewController>.instance.icons.Register(_binder);

        IssueOnLoadComplete();
    }
}

public class IconAtlasLoaderArenaBuyin : IconAtlasLoader {

    protected override string iconGroup { get { return "arena_buyin"; } }
    protected override string bundleGroup { get { return "arena_buyin"; } }

    protected override string[] GetFilterIds(MainController mc) {
        // Passes null as the filter ids for this group.
        return null;
    }
}

public class IconAtlasLoaderArenaPreview : IconAtlasLoader {
    protected override string iconGroup { get { return "arena_preview"; } }
    protected override string bundleGroup { get { return "arena_preview"; } }

    protected override string[] GetFilterIds(MainController mc) {
        return mc.gameDataController.allArenas.Select(a => a.id.ToString()).ToArray();
    }
}
}
