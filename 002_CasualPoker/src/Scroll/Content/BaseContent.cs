using UnityEngine;

namespace Scroll.Content
{
    /// <summary>
    /// The view shown inside a slot while the slot is visible. A slot's content gets new data
    /// each time the slot comes into view, and releases its view when it leaves.
    /// </summary>
    public abstract class BaseContent : MonoBehaviour
    {
        public abstract void SetData(BaseContentData data);

        /// <summary>
        /// Called when the slot leaves the visible part of the scroll; views taken from a pool go
        /// back here.
        /// </summary>
        public virtual void ReleaseView()
        {
        }
    }
}
