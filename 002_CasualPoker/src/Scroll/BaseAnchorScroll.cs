using System;
using System.Collections.Generic;
using UnityEngine;

namespace Scroll
{
    /// <summary>
    /// Page scroll: the children of the items parent are the anchors, and a scroll always ends
    /// with one of them in the centre of the panel. Items are indexed in child order.
    /// </summary>
    public class BaseAnchorScroll : MonoBehaviour
    {
        [SerializeField]
        protected UIPanel _scrollPanel;

        [SerializeField]
        protected Transform _itemsParent;

        [SerializeField]
        protected float _springStrength = 13f;

        private readonly List<Transform> _items = new List<Transform>();

        public event Action OnSpringMoveComplete;

        public event Action<int> OnStartScrollTo;

        public UIPanel scrollPanel
        {
            get { return _scrollPanel; }
        }

        /// <summary>
        /// Reads the active children of the items parent again (after slots were added or removed).
        /// </summary>
        public void UpdateItems()
        {
            _items.Clear();
            if (_itemsParent == null)
            {
                return;
            }

            for (int i = 0; i < _itemsParent.childCount; i++)
            {
                Transform child = _itemsParent.GetChild(i);
                if (child.gameObject.activeSelf)
                {
                    _items.Add(child);
                }
            }
        }

        public int GetItemIndex(Transform item)
        {
            return _items.IndexOf(item);
        }

        /// <summary>
        /// The index of the item nearest to the panel centre, or -1 when there are no items.
        /// </summary>
        public int FindClosestChild()
        {
            int closest = -1;
            float minDistance = float.MaxValue;
            for (int i = 0; i < _items.Count; i++)
            {
                float distance = GetOffsetToCenter(_items[i]).sqrMagnitude;
                if (distance < minDistance)
                {
                    minDistance = distance;
                    closest = i;
                }
            }

            return closest;
        }

        /// <summary>
        /// Moves the panel so the item sits in its centre: at once, or with a spring that raises
        /// OnSpringMoveComplete when it stops. An index outside the items is ignored.
        /// </summary>
        public void ScrollTo(int index, bool immediate)
        {
            if (index < 0 || index >= _items.Count)
            {
                Debug.LogWarning("[BaseAnchorScroll] wrong item index: " + index);
                return;
            }

            OnStartScrollTo.Fire(index);

            Transform panelTrans = _scrollPanel.cachedTransform;
            Vector3 offset = GetOffsetToCenter(_items[index]);
            offset.z = 0f;
            Vector3 target = panelTrans.localPosition - offset;

            if (immediate)
            {
                SpringPanel sp = _scrollPanel.GetComponent<SpringPanel>();
                if (sp != null)
                {
                    sp.enabled = false;
                }

                panelTrans.localPosition = target;
                Vector2 co = _scrollPanel.clipOffset;
                _scrollPanel.clipOffset = new Vector2(co.x + offset.x, co.y + offset.y);

                OnSpringMoveComplete.Fire();
            }
            else
            {
                SpringPanel.Begin(_scrollPanel.cachedGameObject, target, _springStrength).onFinished = OnSpringFinished;
            }
        }

        private void OnSpringFinished()
        {
            OnSpringMoveComplete.Fire();
        }

        /// <summary>
        /// The item's position relative to the centre of the panel's clip region, in panel space.
        /// </summary>
        private Vector3 GetOffsetToCenter(Transform item)
        {
            Transform panelTrans = _scrollPanel.cachedTransform;
            Vector4 clip = _scrollPanel.finalClipRegion;
            Vector3 itemPos = panelTrans.InverseTransformPoint(item.position);
            return new Vector3(itemPos.x - clip.x, itemPos.y - clip.y, 0f);
        }
    }
}
