using System.Collections;
using System.Collections.Generic;

namespace NorleTia.AssetsManager
{
    /// <summary>
    /// The bundles by name. There is no bundle list to download here, so every name is available:
    /// the first time a name is asked for, a blank placeholder bundle is made for it. Enumerating
    /// gives the bundles made so far.
    /// </summary>
    public class AssetBundleCatalog : IEnumerable<KeyValuePair<string, IAssetBundle>>
    {
        private readonly Dictionary<string, IAssetBundle> _bundles = new Dictionary<string, IAssetBundle>();

        public IAssetBundle this[string name]
        {
            get
            {
                IAssetBundle bundle;
                if (!_bundles.TryGetValue(name, out bundle))
                {
                    bundle = new PlaceholderAssetBundle(name);
                    _bundles.Add(name, bundle);
                }

                return bundle;
            }
        }

        public bool ContainsKey(string name)
        {
            return name != null;
        }

        public IEnumerator<KeyValuePair<string, IAssetBundle>> GetEnumerator()
        {
            return _bundles.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
