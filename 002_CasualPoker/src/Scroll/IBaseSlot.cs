using UnityEngine;

namespace Scroll
{
    /// <summary>
    /// One slot of a scroll: it stays in the layout, while its content is shown or hidden.
    /// </summary>
    public interface IBaseSlot
    {
        bool isEnabled { get; set; }

        Transform transform { get; }
    }
}
