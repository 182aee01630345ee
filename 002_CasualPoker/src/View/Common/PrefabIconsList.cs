/*
 * An asset that lists icon prefabs by integer id. GetPrefab builds an id-to-prefab dictionary on
 * first use. For an unknown id it logs an error and falls back to the first entry in the list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CasualPoker.View.Common
{
    [CreateAssetMenu(fileName = "PrefabIconsList", menuName = "Casual Poker/PrefabIconsList")]
    public class PrefabIconsList : ScriptableObject
    {
        [System.Serializable]
        public class Icon
        {
            public int id;
            public GameObject prefab;
        }

        [SerializeField] protected Icon[] _icons;

        /// <summary>
        /// Built only once, so edits to _icons after the first lookup are not seen.
        /// </summary>
        private Dictionary<int, GameObject> _prefabs;

        #region Properties

        public Icon[] allIcons
        {
            get { return _icons; }
        }

        #endregion

        #region Public

        public GameObject GetPrefab(int id)
        {
            CheckDictInit();

            GameObject prefab;
            if (_prefabs.TryGetValue(id, out prefab))
            {
                return prefab;
            }

            Debug.LogErrorFormat("[ClanIconsList] can't find icon prefab for id: {0}", id);
            // Requires a non-empty list.
            return _icons[0].prefab;
        }

        #endregion

        #region Private

        private void CheckDictInit()
        {
            if (_prefabs != null)
            {
                return;
            }

            _prefabs = new Dictionary<int, GameObject>();
            for (int i = 0; i < _icons.Length; i++)
            {
                try
                {
                    // Dictionary.Add throws on a duplicate key, so the first entry for an id is
                    // kept and later ones are only logged. With ids {1, 2, 1}, id 1 maps to index
                    // 0 and index 2 is logged.
                    _prefabs.Add(_icons[i].id, _icons[i].prefab);
                }
                catch
                {
                    Debug.LogErrorFormat("[ClanIconsList] id duplication: {0} at index {1}", _icons[i].id, i);
                }
            }
        }

        #endregion
    }
}
