/*
 * Turns touches on this collider object into show and hide requests. Press down or drag over
 * raises OnNeedToShow, and release or drag out raises OnNeedToHide. Each event passes this object,
 * so one listener can serve many of them.
 */
using JetBrains.Annotations;
using UnityEngine;

namespace CasualPoker.View.Common
{
    [RequireComponent(typeof(Collider))]
    public class TapShowController : MonoBehaviour
    {
        #region OnEvents

        public event System.Action<TapShowController> OnNeedToShow;
        public event System.Action<TapShowController> OnNeedToHide;

        private void OnPress(bool isDown)
        {
            if (isDown)
            {
                OnNeedToShow.Fire(this);
            }
            else
            {
                OnNeedToHide.Fire(this);
            }
        }

        private void OnDragOver(GameObject draggedObj)
        {
            OnNeedToShow.Fire(this);
        }

        private void OnDragOut(GameObject draggedObj)
        {
            OnNeedToHide.Fire(this);
        }

        #endregion
    }
}
