using System;
using System.Collections.Generic;
using UnityEngine;

namespace Scroll
{
    /// <summary>
    /// Keeps enabled only the slots that lie inside the clip region of a panel, and updates them
    /// whenever the panel's clipping moves (drag, spring, or a jump).
    /// </summary>
    public class DragPanelController : IDisposable
    {
        private readonly UIPanel _panel;
        private readonly bool _horizontal;
        private List<IBaseSlot> _slots = new List<IBaseSlot>();

        public DragPanelController(UIPanel panel, bool horizontal)
        {
            _panel = panel;
            _horizontal = horizontal;
            _panel.onClipMove += OnClipMove;
        }

        public void SetSlots(List<IBaseSlot> slots)
        {
            _slots = slots ?? new List<IBaseSlot>();
            UpdateSlots();
        }

        public void UpdateSlots()
        {
            Vector4 clip = _panel.finalClipRegion;
            Transform panelTrans = _panel.cachedTransform;

            float center = _horizontal ? clip.x : clip.y;
            float half = (_horizontal ? clip.z : clip.w) * 0.5f;

            foreach (IBaseSlot slot in _slots)
            {
                Vector3 pos = panelTrans.InverseTransformPoint(slot.transform.position);
                float slotHalf = GetSlotHalfSize(slot);
                float p = _horizontal ? pos.x : pos.y;

                // A slot counts as visible while any part of it overlaps the clip region.
                bool visible = p + slotHalf > center - half && p - slotHalf < center + half;
                if (slot.isEnabled != visible)
                {
                    slot.isEnabled = visible;
                }
            }
        }

        public void Dispose()
        {
            if (_panel != null)
            {
                _panel.onClipMove -= OnClipMove;
            }
            _slots = new List<IBaseSlot>();
        }

        private void OnClipMove(UIPanel panel)
        {
            UpdateSlots();
        }

        /// <summary>
        /// Half the slot size along the scroll axis: the grid cell size when the slot sits in a
        /// grid, otherwise the panel's own size (one slot per page).
        /// </summary>
        private float GetSlotHalfSize(IBaseSlot slot)
        {
            Transform parent = slot.transform.parent;
            UIGrid grid = parent != null ? parent.GetComponent<UIGrid>() : null;
            if (grid != null)
            {
                return (_horizontal ? grid.cellWidth : grid.cellHeight) * 0.5f;
            }

            Vector4 clip = _panel.finalClipRegion;
            return (_horizontal ? clip.z : clip.w) * 0.5f;
        }
    }
}
