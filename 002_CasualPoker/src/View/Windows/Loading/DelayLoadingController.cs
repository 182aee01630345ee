/*
 * Holds a window's open animation until its content has finished loading, then plays the wrapped
 * real animation. A nullable flag tracks the cycle. It is null before any Show or LoadingComplete
 * of the current opening, true when Show arrived first and is waiting, and false once loading is
 * done. Show and LoadingComplete can come in either order, and whichever comes second starts the
 * wrapped show. Close and ResetToCloseState return the flag to null, and each real change of the
 * flag raises OnStateChanged for listeners such as the loading indicator view.
 */
using System;
using NorleTia.WinSystem;

namespace CasualPoker.View.Windows.Loading
{
    public class DelayLoadingController : BaseOpenCloseAnimation, WindowLoadingController
    {
        private readonly IOpenCloseAnimation _wrappedAnimation;
        private bool? _isLoadingInProgress;

//----------------------------------------------------------------------------------------------------------------

        public DelayLoadingController(IOpenCloseAnimation wrappedAnimation)
        {
            _wrappedAnimation = wrappedAnimation;
        }
        
        public event Action OnStateChanged;

        public bool isLoadingInProgress
        {
            get { return _isLoadingInProgress ?? false; }
        }        
		
        public override void Show(Action callback)
        {
            base.Show(callback);
            
            if (_isLoadingInProgress == null)
            {
                SetIsLoadingInProgress(true);
            }
            else
            {
                RunWrapShowAnimation();
            }
        }

        public override void Close(Action callback)
        {
            base.Close(callback);
            
            SetIsLoadingInProgress(null);
            // Completion of the wrapped close finishes this animation too, through
            // OnWrapAnimationCloseComplete calling the base OnAnimationComplete.
            _wrappedAnimation.Close(OnWrapAnimationCloseComplete);
        }
        
        public override void ResetToCloseState()
        {
            base.ResetToCloseState();
            
            SetIsLoadingInProgress(null);
            _wrappedAnimation.ResetToCloseState();
        }
        
        public void LoadingComplete()
        {
            // Example: Show first sets the flag to true and plays nothing; this call then sets it
            // to false and runs the wrapped show.
            if (_isLoadingInProgress != null)
            {
                SetIsLoadingInProgress(false);
                RunWrapShowAnimation();
            }
            else
            {
                SetIsLoadingInProgress(false);
            }
        }
        
        private void RunWrapShowAnimation()
        {
            _wrappedAnimation.Show(OnWrapAnimationShowComplete);
        }        
        
        private void OnWrapAnimationShowComplete()
        {
            OnAnimationComplete();
        }
        
        private void OnWrapAnimationCloseComplete()
        {
            OnAnimationComplete();
        }
        
        private void SetIsLoadingInProgress(bool? value)
        {
            bool? oldVal = _isLoadingInProgress;
            // OnStateChanged is raised only on a real change, so repeated calls with the same
            // value stay silent.
            if (oldVal != value)
            {
                _isLoadingInProgress = value;
                OnStateChanged.Fire();
            }
        }
    }
}
