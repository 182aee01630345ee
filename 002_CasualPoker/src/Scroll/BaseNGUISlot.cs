using UnityEngine;

namespace Scroll
{
    /// <summary>
    /// Slot placed in an NGUI grid or panel. By default the slot's own object is shown or hidden;
    /// slots that keep their place in a grid override isEnabled to switch only their content.
    /// </summary>
    public abstract class BaseNGUISlot : MonoBehaviour, IBaseSlot
    {
        public virtual bool isEnabled
        {
            get { return gameObject.activeSelf; }
            set { gameObject.SetActive(value); }
        }
    }
}
