using System;
using System.Collections.Generic;
using UnityEngine;

namespace Utils.Ngui
{
    /// <summary>
    /// Grid helpers that build on NGUIUtils: filling a grid and keeping a scrolled grid's slots in
    /// step with its data count.
    /// </summary>
    public static class NGUIUtilsALNOMEXDependent
    {
        public static List<T> AddChildren<T>(UIGrid grid, T prefab, int count) where T : Component
        {
            return grid.AddChildren(prefab, count);
        }

        public static void AddChildren<T>(UIGrid grid, T prefab, List<T> list, int count) where T : Component
        {
            grid.AddChildren(prefab, list, count);
        }

        /// <summary>
        /// Makes the grid show exactly count slots: missing slots are created (onInit runs once
        /// for each new one), extra ones hidden; onSetData then fills every shown slot. The grid
        /// is laid out again and the scroll view kept inside its bounds.
        /// </summary>
        public static void UpdateScrollGrid<T>(this UIScrollView scrollView, UIGrid grid, List<T> slots, int count,
            T prefab, Action<int, T> onInit, Action<int, T> onSetData) where T : Component
        {
            int first = slots.Count;
            if (count > first)
            {
                NGUIUtils.AddChildren(grid, prefab, slots, count - first);
                for (int i = first; i < slots.Count; i++)
                {
                    if (onInit != null)
                    {
                        onInit(i, slots[i]);
                    }
                }
            }

            for (int i = 0; i < slots.Count; i++)
            {
                bool shown = i < count;
                slots[i].gameObject.SetActive(shown);
                if (shown && onSetData != null)
                {
                    onSetData(i, slots[i]);
                }
            }

            grid.Reposition();
            scrollView.InvalidateBounds();
            scrollView.RestrictWithinBounds(true);
        }
    }
}
