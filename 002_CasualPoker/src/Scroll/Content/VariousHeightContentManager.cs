using System.Collections.Generic;
using UnityEngine;

namespace Scroll.Content
{
    /// <summary>
    /// Vertical content scroll whose rows differ in height: each slot's top sits right under the
    /// slot above it, the first at the top of the scroll view's clip region.
    /// </summary>
    public abstract class VariousHeightContentManager : BaseContentManager
    {
        [SerializeField]
        protected int _spacing;

        private readonly List<int> _heights = new List<int>();

        /// <summary>
        /// The height of the row; asked again each time the slots are laid out.
        /// </summary>
        protected abstract int GetSlotHeight(int index, BaseContentData data);

        protected override void LayoutSlots(List<BaseContentSlot> slots, int count)
        {
            _heights.Clear();

            // The first row starts at the top edge of the panel's clip region (without the scroll
            // offset), so an unscrolled list begins at the top of the view.
            Vector4 baseClip = _scrollView.panel.baseClipRegion;
            float y = baseClip.y + baseClip.w * 0.5f;
            for (int i = 0; i < count; i++)
            {
                int h = GetSlotHeight(i, contentData[i]);
                _heights.Add(h);

                BaseContentSlot slot = slots[i];
                slot.transform.localPosition = new Vector3(0f, y, 0f);

                VariousHeightContentSlot vSlot = slot as VariousHeightContentSlot;
                if (vSlot != null)
                {
                    vSlot.height = h;
                }

                // A widget on the slot keeps the row's size, so the scroll view's bounds cover
                // rows whose content is hidden.
                UIWidget widget = slot.GetComponent<UIWidget>();
                if (widget != null)
                {
                    widget.pivot = UIWidget.Pivot.Top;
                    widget.height = h;
                }

                y -= h + _spacing;
            }

            _scrollView.InvalidateBounds();
        }

        protected override Rect GetSlotRect(int index, BaseContentSlot slot, Vector3 slotPos)
        {
            float h = index < _heights.Count ? _heights[index] : 0f;
            Vector4 clip = _scrollView.panel.finalClipRegion;
            return new Rect(clip.x - clip.z * 0.5f, slotPos.y - h, clip.z, h);
        }
    }
}
