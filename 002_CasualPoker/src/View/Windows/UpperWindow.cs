/*
 * Base for windows that open and close by driving an Animator with "Show" and "Hide" triggers, and
 * never use the background blur. The animation object is created when the window system asks for
 * it. The animation clips must call OnShowHideAnimationComplete at their end so the base animation
 * can finish the open or close.
 */
using System;
using UnityEngine;
using NorleTia.WinSystem;

namespace CasualPoker.View.Windows {
    public abstract class UpperWindow : PokerBaseWindow {
        [SerializeField] protected Animator animator;
        
        private BaseOpenCloseAnimation _animation;

        public override bool isNeedToUseBlur {
            get { return false; }
        }
        
        protected override IOpenCloseAnimation CreateOpenCloseAnimation() {
            _animation = new OpenCloseAnimation(animator);
            return _animation;
        }
        
        /// <summary>
        /// Relies on CreateOpenCloseAnimation having run first; before that, _animation is null.
        /// </summary>
        public void OnShowHideAnimationComplete() {            
            _animation.OnAnimationComplete();        
        }

        private class OpenCloseAnimation : BaseOpenCloseAnimation {
            
            private const string SHOW_TRIGGER = "Show";
            private const string HIDE_TRIGGER = "Hide";
                       
            private readonly Animator _animator;
            
            public OpenCloseAnimation(Animator animator) {
                _animator = animator;
            }

            public override void Show(Action callback) {
                base.Show(callback);
                // Clearing the opposite trigger first keeps a pending Hide from firing right after
                // Show when both are requested in quick succession.
                _animator.ResetTrigger(HIDE_TRIGGER);
                _animator.SetTrigger(SHOW_TRIGGER);
            }

            public override void Close(Action callback) {
                base.Close(callback);
                _animator.ResetTrigger(SHOW_TRIGGER);
                _animator.SetTrigger(HIDE_TRIGGER);             
            }
        }
    }
}
