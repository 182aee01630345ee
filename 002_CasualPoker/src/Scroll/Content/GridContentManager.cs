using System.Collections.Generic;
using UnityEngine;

namespace Scroll.Content
{
    /// <summary>
    /// Content scroll whose slots are laid out by an NGUI grid; every slot takes one grid cell.
    /// </summary>
    public class GridContentManager : BaseContentManager
    {
        [SerializeField]
        protected UIGrid _grid;

        protected override Transform slotsParent
        {
            get { return _grid.transform; }
        }

        protected override void LayoutSlots(List<BaseContentSlot> slots, int count)
        {
            _grid.Reposition();
        }

        protected override Rect GetSlotRect(int index, BaseContentSlot slot, Vector3 slotPos)
        {
            float w = _grid.cellWidth;
            float h = _grid.cellHeight;
            return new Rect(slotPos.x - w * 0.5f, slotPos.y - h * 0.5f, w, h);
        }
    }
}
