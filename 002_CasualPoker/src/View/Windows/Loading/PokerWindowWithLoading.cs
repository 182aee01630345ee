/*
 * Base for windows that appear only after their content is ready. Init wraps the normal open/close
 * animation in a DelayLoadingController and returns that controller both as the window's animation
 * and as its loading controller. onShow hides the GameObject. A subclass calls LoadingComplete
 * when its data is in, which lets the delayed show run and reactivates the object.
 */
using NorleTia.WinSystem;
using UnityEngine;

namespace CasualPoker.View.Windows.Loading
{
    [RequireComponent(typeof (UIPanel))]
    public abstract class PokerWindowWithLoading : PokerBaseWindow
    {
        private DelayLoadingController _delayController;

//----------------------------------------------------------------------------------------------------------------
		
        public override bool canBeClosedWithBackButton
        {
            get { return !_delayController.isLoadingInProgress; }
        }

        public override WindowLoadingController loadingController
        {
            get { return _delayController; }
        }

        protected override void Init()
        {
            // Built before base.Init so the field is already set if base.Init requests
            // CreateOpenCloseAnimation.
            _delayController = new DelayLoadingController(CreateRealOpenCloseAnimation());

            base.Init();
        }
        
        protected override void onShow(BaseWindowInfo info)
        {
            gameObject.SetActive(false);
        }

        protected override IOpenCloseAnimation CreateOpenCloseAnimation()
        {
            return _delayController;
        }

//----------------------------------------------------------------------------------------------------------------
        
        protected virtual void LoadingComplete()
        {
            _delayController.LoadingComplete();
            gameObject.SetActive(true);
        }
        
        protected virtual IOpenCloseAnimation CreateRealOpenCloseAnimation()
        {
            return base.CreateOpenCloseAnimation();
        }
    }
}
