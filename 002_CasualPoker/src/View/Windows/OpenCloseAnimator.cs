/*
 * Adapter that plays open and close through an Animator's triggers while a BaseOpenCloseAnimation
 * holds the progress state and callbacks. Show and Close set their trigger and pass the callback
 * to the holder. The holder learns that an animation finished only through OnAnimationComplete.
 */
using System;
using NorleTia.WinSystem;
using UnityEngine;

namespace CasualPoker.View.Windows
{
    public class OpenCloseAnimator : MonoBehaviour, IOpenCloseAnimation
    {
        [SerializeField] protected string _openTrigger;
        [SerializeField] protected string _closeTrigger;
        [SerializeField] protected Animator _animator;
        [SerializeField] protected string _optionalResetTrigger;
        
        private BaseOpenCloseAnimation _baseHolder;

//----------------------------------------------------------------------------------------------------------------

        private BaseOpenCloseAnimation baseHolder
        {
            get
            {
                // Created on first use, so any member may be called first and all of them share
                // one holder.
                if (_baseHolder == null)
                {
                    _baseHolder = new BaseOpenCloseAnimation();
                }
                return _baseHolder;
            }
        }
        
        public bool isShowInProgress
        {
            get { return baseHolder.isShowInProgress; }
        }
        
        public bool isCloseInProgress
        {
            get { return baseHolder.isCloseInProgress; }
        }

        public void ResetToCloseState()
        {
            _animator.ResetTrigger(_openTrigger);
            _animator.ResetTrigger(_closeTrigger);
            // The reset trigger is optional; an empty name skips it.
            if (!string.IsNullOrEmpty(_optionalResetTrigger))
            {
                _animator.SetTrigger(_optionalResetTrigger);
            }
            baseHolder.ResetToCloseState();
        }
        
        public void Show(Action onComplete)
        {
            // Animator triggers stay set until consumed, so clearing the opposite one stops a
            // pending close from firing after this open.
            _animator.ResetTrigger(_closeTrigger);
            _animator.SetTrigger(_openTrigger);
            baseHolder.Show(onComplete);
        }
        
        public void Close(Action onComplete)
        {
            _animator.ResetTrigger(_openTrigger);
            _animator.SetTrigger(_closeTrigger);
            baseHolder.Close(onComplete);
        }

        private void OnAnimationComplete()
        {
            baseHolder.OnAnimationComplete();
        }
    }
}
