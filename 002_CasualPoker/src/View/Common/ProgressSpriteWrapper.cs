/*
 * Sets a sprite's fill amount either from progressValue every frame or from SetValue calls.
 * Calling SetValue switches to manual mode, which stops the per-frame copy until the component is
 * enabled again.
 */
using UnityEngine;

namespace CasualPoker.View.Common
{
    public class ProgressSpriteWrapper : MonoBehaviour
    {
        public UISprite progresSprite;

        [Range(0, 1)] public float progressValue;

        private bool _manualMode;

        #region Unity lifecycle

        private void OnEnable()
        {
            _manualMode = false;
        }

        private void Update()
        {
            if (!_manualMode)
            {
                progresSprite.fillAmount = progressValue;
            }
        }

        #endregion

        #region External

        public void SetValue(float value)
        {
            _manualMode = true;
            progresSprite.fillAmount = value;
        }

        #endregion
    }
}
