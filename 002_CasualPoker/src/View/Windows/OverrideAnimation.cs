/*
 * DefaultAnimation whose show and close can be replaced by custom IOverride animations. When an
 * override is set, Show or Close stores the callback and runs the override, whose completion goes
 * to OnAnimationComplete. Without one, the base behavior runs unchanged.
 */
using System;
using DG.Tweening;
using UnityEngine;

namespace CasualPoker.View.Windows
{
    public class OverrideAnimation : DefaultAnimation
    {
        public interface IOverride
        {
            void RunAnimation(Action onComplete);
            void Reset();
        }
    
    //----------------------------------------------------------------------------------------------------------------
        
        private IOverride _showAnimation;
        private IOverride _closeAnimation;
        
        public OverrideAnimation(Transform trans) : base(trans)
        {
        }
        
        public void SetOverrideShowAnimation(IOverride sa)
        {
            _showAnimation = sa;
        }
		
        public void SetOverrideCloseAnimation(IOverride ca)
        {
            _closeAnimation = ca;
        }

        public override void ResetToCloseState()
        {   
            // Both overrides are reset before the base reset, and a null override is skipped.
            if(_showAnimation != null)
                _showAnimation.Reset();
            if(_closeAnimation != null)
                _closeAnimation.Reset();
            base.ResetToCloseState();
        }
        
        public override void Show(Action callback)
        {
            if (_showAnimation != null)
            {
                // The override path does not call base.Show, so the default show animation is
                // skipped entirely rather than layered.
                SetShowCallback(callback);
                _showAnimation.RunAnimation(OnAnimationComplete);
            }
            else
            {
                base.Show(callback);
            }
        }
        
        public override void Close(Action callback)
        {
            if (_closeAnimation != null)
            {
                SetCloseCallback(callback);
                _closeAnimation.RunAnimation(OnAnimationComplete);
            }
            else
            {
                base.Close(callback);
            }
        }
    }
}
