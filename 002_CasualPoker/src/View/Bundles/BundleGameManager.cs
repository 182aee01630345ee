/*
 * Sorts every known asset bundle into preload categories and group indexes once the bundle manager
 * reports a successful init. It then hands out bundles by name or group and builds loaders for
 * bundles that still need caching. The wrapper created in the constructor forwards the
 * init-success signal. InitBundlesCategories reads each bundle's JSON meta to fill the category
 * lists and the group → bundle → ids map. The category and group queries depend on that step,
 * since both dictionaries stay null until it has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NorleTia.AssetsManager;
using NorleTia.Loading;
using CasualPoker.Logic.Controllers.Errors;

namespace CasualPoker.View.Bundles
{
    public class BundleGameManager
    {
        private readonly ABManagerWrapper _managerWrapper;
        private readonly IAssetBundleManager _manager;

        /// <summary>
        /// Filled by InitBundlesCategories; the query methods below read it.
        /// </summary>
        private Dictionary<BundleMeta.EType, List<IAssetBundle>> _categoriesBundles;
        /// <summary>
        /// Maps each group name to the bundles in it, and each bundle name to the ids it provides
        /// in that group.
        /// </summary>
        private Dictionary<string, Dictionary<string, List<string>>> _groupBundleIds;

        public BundleGameManager(IABManagerManualInit manager, IErrorHandler errorHandler)
        {
            _manager = manager;
            _managerWrapper = new ABManagerWrapper(errorHandler, manager);

            _managerWrapper.OnInitComplete += ManagerInitSuccessHandler;
        }

        public ABManagerWrapper managerWrapper => _managerWrapper;

        public IAssetBundle GetBundle(string name)
        {
            return _manager.allBundles[name];
        }

        public bool ContainsBundle(string bundleName)
        {
            return _manager.allBundles.ContainsKey(bundleName);
        }

        /// <summary>
        /// Lazy iterator, so nothing runs until it is enumerated. An unknown group yields nothing,
        /// and a null filter yields every bundle in the group. Otherwise a bundle is yielded if any
        /// of its ids is in the filter. Example: if bundle A has ids [x, y] and bundle B has [z],
        /// the filter [y] yields only A.
        /// </summary>
        public IEnumerable<IAssetBundle> GetGroupBundles(string group, string[] filterIds = null)
        {
            Dictionary<string, List<string>> bundleIds;
            if (!_groupBundleIds.TryGetValue(group, out bundleIds))
            {
                yield break;
            }

            // The lambda uses filterIds only after the null check below has failed, because ||
            // evaluates left to right and stops early.
            Func<string, bool> match = id => filterIds.Contains(id);

            foreach (var kvp in bundleIds)
            {
                var bundle = kvp.Key;
                var ids = kvp.Value;
                if (filterIds == null || ids.Any(match))
                {
                    yield return GetBundle(bundle);
                }
            }
        }

        public ILoader TryGetLoaderForFirstSession()
        {
            return TryGetCacheLoaderForTypes(BundleMeta.EType.FirstSession);
        }

        /// <summary>
        /// Covers the first-session bundles as well as the preload bundles.
        /// </summary>
        public ILoader TryGetLoaderForPreloadBundles()
        {
            return TryGetCacheLoaderForTypes(BundleMeta.EType.FirstSession, BundleMeta.EType.NeedToPreload);
        }

        /// <summary>
        /// Collects the bundles of the given categories that are not yet cached. It returns null
        /// when none remain, so callers must treat null as nothing to load.
        /// </summary>
        private ILoader TryGetCacheLoaderForTypes(params BundleMeta.EType[] types)
        {
            var needToCacheBundles = new List<IAssetBundle>();
            foreach (var type in types)
            {
                var bundles = _categoriesBundles[type];
                foreach (var bundle in bundles)
                {
                    if (!bundle.isBundleCached)
                    {
                        needToCacheBundles.Add(bundle);
                    }
                }
            }

            if (needToCacheBundles.Count == 0)
            {
                return null;
            }

            return CreateLoaderForBundles(needToCacheBundles);
        }

        /// <summary>
        /// One loader per bundle, each weighted by its bundle's size. The weights line up index by
        /// index with the loaders.
        /// </summary>
        private ILoader CreateLoaderForBundles(IList<IAssetBundle> needToCacheBundles)
        {
            var loaders = new List<ILoader>();
            var weights = new List<float>();

            foreach (var bundle in needToCacheBundles)
            {
                loaders.Add(new BundleInGameLoader(bundle));
                weights.Add(bundle.info.size);
            }

            return new ParallelLoadContainer(loaders, weights);
        }

        private void ManagerInitSuccessHandler()
        {
            InitBundlesCategories();
        }

        /// <summary>
        /// Rebuilds both indexes from scratch on every init success.
        /// </summary>
        private void InitBundlesCategories()
        {
            _categoriesBundles = new Dictionary<BundleMeta.EType, List<IAssetBundle>>();
            _categoriesBundles.Add(BundleMeta.EType.FirstSession, new List<IAssetBundle>());
            _categoriesBundles.Add(BundleMeta.EType.NeedToPreload, new List<IAssetBundle>());
            _categoriesBundles.Add(BundleMeta.EType.GroupsOnly, new List<IAssetBundle>());

            _groupBundleIds = new Dictionary<string, Dictionary<string, List<string>>>();

            foreach (var kvp in _manager.allBundles)
            {
                var metaJSON = kvp.Value.info.meta;
                // Bundles without meta belong to no category and no group.
                if (string.IsNullOrEmpty(metaJSON))
                {
                    continue;
                }

                var meta = BundleMeta.ParseFromJSON(metaJSON);
                // Every defined type except Undefined was pre-added above, so this lookup finds
                // its list. Undefined bundles are skipped here but can still join groups below.
                if (meta.type != BundleMeta.EType.Undefined)
                {
                    _categoriesBundles[meta.type].Add(kvp.Value);
                }

                if (meta.groupIds != null)
                {
                    foreach (var list in meta.groupIds)
                    {
                        AddToGroupBundleIds(list.Key, kvp.Key, list.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Creates the nested dictionary and list on first use. Ids for the same group and bundle
        /// are appended, so duplicates are kept.
        /// </summary>
        private void AddToGroupBundleIds(string group, string bundleName, string[] ids)
        {
            Dictionary<string, List<string>> bundles;
            if (!_groupBundleIds.TryGetValue(group, out bundles))
            {
                _groupBundleIds[group] = bundles = new Dictionary<string, List<string>>();
            }

            List<string> list;
            if (!bundles.TryGetValue(bundleName, out list))
            {
                bundles[bundleName] = list = new List<string>();
            }

            list.AddRange(ids);
        }
    }
}
