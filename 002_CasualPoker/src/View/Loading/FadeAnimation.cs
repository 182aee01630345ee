/*
 * Drives a fade with two tweeners, one for fading in and one for fading out. It raises OnFadeIn or
 * OnFadeOut when the matching tweener finishes. Init must be called first to hook those finish
 * handlers; it also resets both tweeners.
 */
using System;
using NorleTia.Loading;
using UnityEngine;

namespace CasualPoker.View.Loading
{
    public class FadeAnimation : MonoBehaviour, IFadeAnimation
    {
        [SerializeField]
        private UITweener _inTweener;
        [SerializeField]
        private UITweener _outTweener;

        public void Init()
        {
            EventDelegate.Set(_inTweener.onFinished,FadeInCompleteHandler);
            EventDelegate.Set(_outTweener.onFinished,FadeOutCompleteHandler);
            Terminate();
        }

        public event Action OnFadeOut;
        public event Action OnFadeIn;

        public void FadeIn()
        {
            Terminate();
            _inTweener.PlayForward();
        }
        
        public void FadeOut()
        {
            // Samples the in-tween at its end and disables it, so the fade-out starts from a fully
            // faded-in view even if the fade-in was still playing.
            _inTweener.Sample(1,true);
            _inTweener.enabled = false;
            _outTweener.ResetToBeginning();
            _outTweener.PlayForward();
        }

        public void Terminate()
        {
            _outTweener.ResetToBeginning();
            _inTweener.ResetToBeginning();
            _inTweener.enabled = false;
            _outTweener.enabled = false;
        }
        
        private void FadeInCompleteHandler()
        {
            OnFadeIn.Fire();
        }
        
        private void FadeOutCompleteHandler()
        {
            OnFadeOut.Fire();
        }
    }
}
