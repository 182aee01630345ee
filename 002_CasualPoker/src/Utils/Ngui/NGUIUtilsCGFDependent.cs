using System.Collections.Generic;
using UnityEngine;

namespace Utils.Ngui
{
    /// <summary>
    /// Grid filling for views that take their slots as a list.
    /// </summary>
    public static class NGUIUtilsCGFDependent
    {
        public static List<T> AddChildren<T>(UIGrid grid, T prefab, int count) where T : Component
        {
            return grid.AddChildren(prefab, count);
        }
    }
}
