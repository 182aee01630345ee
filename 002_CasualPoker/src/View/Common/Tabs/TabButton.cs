/*
 * A tab button whose on/off look is driven by Animator triggers. It plays a tap sound and raises
 * ClickEvent when clicked, and it remembers whether it is active so it can restore the On state.
 */
using CasualPoker.Audio;
using JetBrains.Annotations;
using UnityEngine;

namespace CasualPoker.View.Common.Tabs
{
    public class TabButton : MonoBehaviour
    {
        private const string ON_TRIGGER = "On";
        private const string OFF_TRIGGER = "Off";

        [SerializeField] protected UIWidget _boundsWidget;
        [SerializeField] protected UILabel[] _titles;
        [SerializeField] protected Animator _animator;

        private bool _isActivated;

        public event System.Action<TabButton> ClickEvent;

        [UsedImplicitly]
        private void OnEnable()
        {
            // By default an Animator loses its state when its object is disabled, so the On
            // trigger is set again here.
            if (_isActivated)
            {
                Activate();
            }
        }

        #region Api

        public void SetWidth(int value)
        {
            _boundsWidget.width = value;
        }

        public void SetText(string value)
        {
            foreach (var title in _titles)
            {
                title.text = value;
            }
        }

        public void Activate()
        {
            _isActivated = true;
            // Clearing the opposite trigger stops a pending Off from overriding this On;
            // Deactivate does the reverse.
            _animator.ResetTrigger(OFF_TRIGGER);
            _animator.SetTrigger(ON_TRIGGER);
        }

        public void Deactivate()
        {
            _isActivated = false;
            _animator.ResetTrigger(ON_TRIGGER);
            _animator.SetTrigger(OFF_TRIGGER);
        }

        #endregion
        
        #region Private

        private void OnClick()
        {
            CPAudioController.PlayEvent(EEventTag.MenuTap);
            ClickEvent.Fire(this);
        }

        #endregion
    }
}
