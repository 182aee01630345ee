/*
 * Ties a MenuHint to touches on this collider object. Pressing shows the hint and releasing hides
 * it; dragging over or out does the same unless drag events are ignored. ShowUntilAnyPress instead
 * keeps the hint open until a press lands anywhere else, using the global UICamera.onPress hook.
 */
using JetBrains.Annotations;
using UnityEngine;

namespace CasualPoker.View.Common
{
    [RequireComponent(typeof(Collider))]
    public class MenuHintHolder : MonoBehaviour
    {
        [SerializeField] protected MenuHint _hint;
        [SerializeField] protected bool _ignoreDragEvents;

        #region Properties

        public MenuHint hint
        {
            get { return _hint; }
        }

        #endregion

        public void SetText(string value)
        {
            _hint.SetText(value);
        }

        public void ShowUntilAnyPress()
        {
            // Removing the handler first keeps a single subscription when this is called
            // repeatedly.
            UICamera.onPress -= OnGlobalPress;
            UICamera.onPress += OnGlobalPress;

            _hint.Show();
        }

        private void OnGlobalPress(GameObject go, bool state)
        {
            // Presses on this object itself are left to OnPress.
            if (go == gameObject)
            {
                return;
            }

            UICamera.onPress -= OnGlobalPress;

            _hint.Hide();
        }

        [UsedImplicitly]
        private void OnDestroy()
        {
            // Unsubscribes so the static event stops calling into this destroyed component.
            UICamera.onPress -= OnGlobalPress;
        }

        #region On ngui event

        [UsedImplicitly]
        private void OnPress(bool isDown)
        {
            if (isDown)
            {
                _hint.Show();
            }
            else
            {
                _hint.Hide();
            }
        }

        [UsedImplicitly]
        private void OnDragOver(GameObject draggedObj)
        {
            if (_ignoreDragEvents)
            {
                return;
            }

            _hint.Show();
        }

        [UsedImplicitly]
        private void OnDragOut(GameObject draggedObj)
        {
            if (_ignoreDragEvents)
            {
                return;
            }

            _hint.Hide();
        }

        #endregion
    }
}
