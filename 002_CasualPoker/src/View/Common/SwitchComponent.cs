/*
 * An on/off toggle that slides switchObject along X between two serialized positions. SetData
 * stores the state and either snaps into place (isInit) or tweens over 0.1 s, then calls the
 * OnEnabledValueUpdated hook. ClickHandler toggles the state and then reports it through
 * OnValueChange.
 */
using DG.Tweening;
using UnityEngine;

namespace CasualPoker.View.Common
{
    public class SwitchComponent : MonoBehaviour
    {
        private const float ANIM_TIME = .1f;
        #region Fields

        [SerializeField] protected Transform switchObject;
        [SerializeField] protected bool isEnabled;
        [SerializeField] protected float _disabledPos;
        [SerializeField] protected float _enabledPos;

        #endregion

        #region Events

        public event System.Action<bool> OnValueChange;

        #endregion

        public bool GetIsEnabled()
        {
            return isEnabled;
        }

        #region Public methods

        /// <summary>
        /// Set new data to switcher
        /// </summary>
        public void SetData(bool isEnabled, bool isInit = false)
        {
            // Setting the same state does nothing unless isInit forces the snap, which places the
            // switch on first setup.
            if (this.isEnabled == isEnabled && !isInit)
            {
                return;
            }

            this.isEnabled = isEnabled;

            // Tweens use this component as their id, so this stops an unfinished slide before
            // starting a new one.
            DOTween.Kill(this);
            if (isInit)
            {
                SetInitPosition();
            }
            else
            {
                // Always runs the full range from 0 to 1 or back, so a slide interrupted midway
                // restarts from the far end.
                var animation = DOTween.To(SetSwitcherProgress, isEnabled ? 0 : 1, isEnabled ? 1 : 0, ANIM_TIME);
                animation.SetId(this);
            }

            OnEnabledValueUpdated();
        }

        #endregion

        #region Protected methods

        protected virtual void OnEnabledValueUpdated()
        {
        }

        protected void OnDestroy()
        {
            DOTween.Kill(this);
        }

        #endregion

        #region Events handlers

        public void ClickHandler()
        {
            SetData(!isEnabled);

            OnValueChange.Fire(isEnabled);
        }

        #endregion

        #region Private methods

        private void SetSwitcherProgress(float value)
        {
            // Progress maps linearly: with positions -20 and 20, a progress of 0.5 gives X = 0.
            switchObject.SetPosX(Mathf.Lerp(_disabledPos, _enabledPos, value));
        }

        private void SetInitPosition()
        {
            switchObject.SetPosX(isEnabled ? _enabledPos : _disabledPos);
        }

        #endregion
    }
}
