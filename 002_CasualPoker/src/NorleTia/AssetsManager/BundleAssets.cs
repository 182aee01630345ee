using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace NorleTia.AssetsManager
{
    /// <summary>
    /// The assets of a loaded bundle. There are no real bundles here, so an asset asked for by
    /// name is a blank placeholder of the asked type (an empty GameObject with that name, or a
    /// new blank object), made once per name and type; the bundle lists no assets of its own.
    /// </summary>
    public class BundleAssets
    {
        private readonly Dictionary<string, Object> _assets = new Dictionary<string, Object>();

        /// <summary>
        /// Null for a type that has no blank object (e.g. an abstract one).
        /// </summary>
        public T LoadAsset<T>(string name) where T : Object
        {
            var key = typeof(T).FullName + "/" + name;
            Object asset;
            if (!_assets.TryGetValue(key, out asset))
            {
                asset = CreatePlaceholder(typeof(T), name);
                _assets.Add(key, asset);
            }

            return asset as T;
        }

        public T[] LoadAllAssets<T>() where T : Object
        {
            return new T[0];
        }

        /// <summary>
        /// The placeholder objects go with the bundle.
        /// </summary>
        internal void Unload()
        {
            foreach (var asset in _assets.Values)
            {
                if (asset != null)
                {
                    Object.Destroy(asset);
                }
            }

            _assets.Clear();
        }

        private static Object CreatePlaceholder(Type type, string name)
        {
            if (type == typeof(GameObject))
            {
                return new GameObject(name);
            }

            if (type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null)
            {
                return null;
            }

            var asset = (Object)Activator.CreateInstance(type);
            asset.name = name;
            return asset;
        }
    }
}
