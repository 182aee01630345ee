using System.Collections.Generic;
using UnityEngine;

namespace Scroll.Content
{
    /// <summary>
    /// Scroll of many rows with few views: there is one slot per data row, but only the slots
    /// inside the panel's clip region hold shown content. Slots are enabled and disabled again
    /// whenever the panel's clipping moves, or on ManualUpdate.
    /// </summary>
    public abstract class BaseContentManager : MonoBehaviour
    {
        [SerializeField]
        protected UIScrollView _scrollView;

        [SerializeField]
        protected BaseContentSlot _slotPrefab;

        [SerializeField]
        protected BaseContent _contentPrefab;

        private readonly List<BaseContentSlot> _slots = new List<BaseContentSlot>();
        private bool _isInited;

        protected List<BaseContentData> contentData { get; private set; }

        /// <summary>
        /// Where the slots are created; the scroll view itself unless a subclass lays them out.
        /// </summary>
        protected virtual Transform slotsParent
        {
            get { return _scrollView.transform; }
        }

        /// <summary>
        /// Runs once; later calls do nothing.
        /// </summary>
        public void TryInit()
        {
            if (_isInited)
            {
                return;
            }

            _isInited = true;
            contentData = new List<BaseContentData>();

            // Slots follow every move of the clipping at once, so a scroll that moved has its
            // visible slots ready when the move call returns.
            _scrollView.panel.onClipMove += OnClipMove;
        }

        /// <summary>
        /// Replaces all rows. The list is copied, so passing contentData itself is allowed.
        /// </summary>
        public void SetData(List<BaseContentData> data, bool resetPosition = true)
        {
            TryInit();

            List<BaseContentData> copy = new List<BaseContentData>(data);

            // Shown contents are released first: their rows may be gone or changed.
            for (int i = 0; i < _slots.Count; i++)
            {
                HideSlot(_slots[i]);
            }

            contentData.Clear();
            contentData.AddRange(copy);

            SyncSlots();

            if (resetPosition)
            {
                _scrollView.ResetPosition();
            }

            ManualUpdate();
        }

        /// <summary>
        /// Adds one row at the end. Without update the visible slots are refreshed later, by a
        /// clip move or ManualUpdate.
        /// </summary>
        public void AddData(BaseContentData data, bool update)
        {
            TryInit();

            contentData.Add(data);
            SyncSlots();

            if (update)
            {
                ManualUpdate();
            }
        }

        /// <summary>
        /// The slot of the row, or null when the index is outside the data.
        /// </summary>
        public BaseContentSlot GetSlot(int index)
        {
            if (contentData == null || index < 0 || index >= contentData.Count || index >= _slots.Count)
            {
                return null;
            }

            return _slots[index];
        }

        /// <summary>
        /// Shows the content of every slot inside the clip region and hides the rest.
        /// </summary>
        public void ManualUpdate()
        {
            if (contentData == null)
            {
                return;
            }

            for (int i = 0; i < contentData.Count; i++)
            {
                BaseContentSlot slot = _slots[i];
                if (IsSlotVisible(i, slot))
                {
                    if (!slot.isEnabled)
                    {
                        ShowSlot(i, slot);
                    }
                }
                else if (slot.isEnabled)
                {
                    HideSlot(slot);
                }
            }
        }

        protected virtual void OnDestroy()
        {
            if (_isInited && _scrollView != null && _scrollView.panel != null)
            {
                _scrollView.panel.onClipMove -= OnClipMove;
            }
        }

        /// <summary>
        /// Called once for each content instance, right after it is created.
        /// </summary>
        protected virtual void OnContentCreate(BaseContent content)
        {
        }

        /// <summary>
        /// Places the slots of all rows (after rows were added or removed).
        /// </summary>
        protected abstract void LayoutSlots(List<BaseContentSlot> slots, int count);

        /// <summary>
        /// The slot's extent around its position, in panel space: min corner and max corner.
        /// </summary>
        protected abstract Rect GetSlotRect(int index, BaseContentSlot slot, Vector3 slotPos);

        private void OnClipMove(UIPanel panel)
        {
            ManualUpdate();
        }

        private bool IsSlotVisible(int index, BaseContentSlot slot)
        {
            UIPanel panel = _scrollView.panel;
            Vector4 clip = panel.finalClipRegion;
            Rect clipRect = new Rect(clip.x - clip.z * 0.5f, clip.y - clip.w * 0.5f, clip.z, clip.w);

            Vector3 pos = panel.cachedTransform.InverseTransformPoint(slot.transform.position);
            return GetSlotRect(index, slot, pos).Overlaps(clipRect);
        }

        private void ShowSlot(int index, BaseContentSlot slot)
        {
            if (slot.content == null)
            {
                BaseContent content = Instantiate(_contentPrefab);
                slot.SetContent(content);
                OnContentCreate(content);
            }

            slot.isEnabled = true;
            slot.content.SetData(contentData[index]);
        }

        private static void HideSlot(BaseContentSlot slot)
        {
            if (slot.content != null && slot.isEnabled)
            {
                slot.content.ReleaseView();
            }

            slot.isEnabled = false;
        }

        /// <summary>
        /// One active slot per row: missing slots are created, extra ones deactivated.
        /// </summary>
        private void SyncSlots()
        {
            Transform parent = slotsParent;
            while (_slots.Count < contentData.Count)
            {
                BaseContentSlot slot = Instantiate(_slotPrefab, parent, false);
                slot.name = _slots.Count.ToString("D3");
                slot.isEnabled = false;
                _slots.Add(slot);
            }

            for (int i = 0; i < _slots.Count; i++)
            {
                _slots[i].gameObject.SetActive(i < contentData.Count);
            }

            LayoutSlots(_slots, contentData.Count);
        }
    }
}
