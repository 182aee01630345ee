/*
 * Pools the row views of the clan event scroll list, keeping one stack per simplified event type.
 * Init must run first: it builds the type-to-prefab map from the inspector array and creates an
 * empty pool. GetView maps an event's type through SimplifyType, then either pops a pooled view of
 * that type or creates the matching prefab under this object. ReturnView clears a view and pushes
 * it onto the stack for its simplifiedDataType. Grouping by simplified type lets several event
 * types share one prefab and one stack.
 */
using System;
using System.Collections.Generic;
using CasualPoker.Model.Clans.Events;
using UnityEngine;

namespace CasualPoker.View.Clans.ClanScroll
{
    public class CSItemPool : MonoBehaviour
    {
        [Serializable]
        public struct ViewPrefab
        {
            public ClanEventType eventType;
            public CSItem prefab;
        }

        [SerializeField] protected ViewPrefab[] _prefabs;

        private CSItemParams _itemParams;
        private Dictionary<ClanEventType, CSItem> _prefabsDict;
        private Dictionary<ClanEventType, Stack<CSItem>> _pool;

        public void Init(CSItemParams ip)
        {
            _itemParams = ip;
            _prefabsDict = new Dictionary<ClanEventType, CSItem>();
            foreach (ViewPrefab vp in _prefabs)
            {
                // Dictionary.Add throws if two inspector entries list the same event type.
                _prefabsDict.Add(vp.eventType, vp.prefab);
            }
            _pool = new Dictionary<ClanEventType, Stack<CSItem>>();
        }

        public bool HasViewForType(ClanEventType eventType)
        {
            eventType = SimplifyType(eventType);
            return _prefabsDict.ContainsKey(eventType);
        }

        public CSItem GetView(ClanEvent data)
        {
            ClanEventType key = SimplifyType(data.type);
            Stack<CSItem> stack;
            //get from pool
            if (_pool.TryGetValue(key, out stack) && stack.Count > 0)
            {
                // A pooled view was initialised when it was first created, so it is handed back
                // without calling Init again.
                return stack.Pop();
            }
            
            //create new
            CSItem prefab;
            if (_prefabsDict.TryGetValue(key, out prefab))
            {
                var inst = transform.AddChildSimple(prefab, true, false);
                // A new instance gets the shared item params and the simplified type, not the raw
                // event type.
                inst.Init(_itemParams, key);
                return inst;
            }

            // When no prefab exists for the simplified type, this logs an error and returns null;
            // HasViewForType lets callers check first.
            Debug.LogErrorFormat("[ClanScrollElementPool] can't find prefab for type: {0}", key);
            return null;
        }

        public void ReturnView(CSItem view)
        {
            Stack<CSItem> stack;
            if (!_pool.TryGetValue(view.simplifiedDataType, out stack))
            {
                stack = new Stack<CSItem>();
                _pool.Add(view.simplifiedDataType, stack);
            }
            view.ClearState();
            view.transform.SetParent(transform);
            stack.Push(view);
        }

        /// <summary>
        /// Folds event types that share a row layout into one key. The three battle types map to
        /// battle, and join_reject plus the membership, role and clan edit types map to
        /// join_accept, so user_kick gives join_accept. Any other type is its own key and needs its
        /// own prefab entry.
        /// </summary>
        public static ClanEventType SimplifyType(ClanEventType cet)
        {
            switch (cet)
            {
                case ClanEventType.battle_request:
                case ClanEventType.battle_request_own:
                case ClanEventType.battle_complete:
                    return ClanEventType.battle;
                case ClanEventType.join_reject:
                case ClanEventType.user_join:
                case ClanEventType.user_kick:
                case ClanEventType.user_promote:
                case ClanEventType.user_demote:
                case ClanEventType.user_leave:
                case ClanEventType.clan_edit:
                    return ClanEventType.join_accept;
                default:
                    return cet;
            }
        }
    }
}
