/*
 * Dimming backdrop behind windows. It fades in and out with a tweener, can block clicks with a
 * black widget, sits at the active window's sorting order and forwards back clicks to the window
 * manager. UpdateVisibility receives the active window or null, and a fade-out that reaches tween
 * factor 0 deactivates the object in OnAnimComplete. Init must run first to hook the tween
 * callback, record the alpha set in the scene and start hidden.
 */
using NorleTia.Utils;
using CasualPoker.View.Windows.Loading;
using JetBrains.Annotations;
using UnityEngine;
using NorleTia.WinSystem;

namespace CasualPoker.View.Windows {
    public class WindowBlackout : BaseWindowBackground {

        /// <summary>
        /// Alpha for an invisible blackout; at this near-zero value the widget stays active instead
        /// of being hidden.
        /// </summary>
        private const float INVISIBLE_ALPHA = 0.01f;
        
        private bool isAnimationInProgress {
            get { return animTweener.isActiveAndEnabled; }
        }

        public UITweener animTweener;
        public UIPanel panel;
        public WindowLoadingView loadingView;
        public UIWidget blackWidget;

        private float _visibleAlpha;

        public override void Init() {
            EventDelegate.Set(animTweener.onFinished, OnAnimComplete);
            gameObject.SetActive(false);
            loadingView.Init();
            // Remembers the widget's alpha as set in the scene, to use as the visible level later.
            _visibleAlpha = blackWidget.alpha;
            base.Init();
        }

        [UsedImplicitly]
        public void OnBackClick() {
            Singleton<WinManager>.instance.HandleBackButtonAction();
        }
        
        protected override void UpdateVisibility(BaseWindow activeWindow) {
            var isActive = gameObject.activeSelf;
            if (activeWindow == null) {
                if (isActive) {
                    animTweener.PlayReverse();
                }
            } else {
                if (!isActive) {
                    gameObject.SetActive(true);
                    animTweener.PlayForward();
                } else if (isAnimationInProgress) {
                    animTweener.PlayForward();
                }
                
                var pokerWindow = activeWindow as PokerBaseWindow;
                if (pokerWindow.needToBlockClicks) {
                    blackWidget.gameObject.SetActive(true);
                    blackWidget.alpha = pokerWindow.isInvisibleBlackout ? INVISIBLE_ALPHA : _visibleAlpha;
                } else {
                    blackWidget.gameObject.SetActive(false);
                }
                
                PokerBaseWindow.SetPanelSortingOrder(panel, activeWindow.sortingOrder);
            }

            loadingView.UpdateView(activeWindow);
        }

        private void OnAnimComplete() {
            // A factor of 0 means the reverse fade finished, so the backdrop hides; a finished
            // forward fade leaves it active.
            var isReversed = Mathf.Approximately(0f, animTweener.tweenFactor);
            if (isReversed) {
                gameObject.SetActive(false);
            }
        }
    }
}
