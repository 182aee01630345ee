/*
 * Blocking wait window with a loading indicator, no open or close sounds and no back-button close.
 * Show queues the window with a fresh private info and returns that info's Close as the handle the
 * caller invokes when the wait is over. Because the window may appear later than Show returns,
 * onShow checks whether Close already happened and closes at once if so. Otherwise it waits for
 * the info's event.
 */
using NorleTia.Audio;
using NorleTia.WinSystem;
using CasualPoker.Audio;
using CasualPoker.View.Windows;
using CasualPoker.View.Windows.Loading;
using System;

namespace CasualPoker.View.Windows {
    public class WaitWindow : PokerWindowWithLoading {
        private WaitWindowInfo _info;

        public static Action Show() {
            var info = new WaitWindowInfo();
            Singleton<WinManager>.instance.ShowWindow(info);
            return info.Close;
        }

        protected override EWindowType pokerWindowType {
            get { return EWindowType.WaitWindow; }
        }

        protected override EEventTag openSoundEvent {
            get { return EEventTag.Undefined; }
        }
        
        protected override EEventTag closeSoundEvent {
            get { return EEventTag.Undefined; }
        }        

        public override bool canBeClosedWithBackButton {
            get { return false; }
        }

        protected override void onShow(BaseWindowInfo info) {
            base.onShow(info);
            _info = info as WaitWindowInfo;

            // Covers the case where the caller's close action ran before the window appeared.
            if (_info.closed) {
                OnCloseRequest();
            } else {
                _info.OnCloseRequest += OnCloseRequest;
            }
        }

        protected override void OnClearState() {
            base.OnClearState();
            _info.OnCloseRequest -= OnCloseRequest;
        }

        /// <summary>
        /// Ends the loading state before closing the window.
        /// </summary>
        private void OnCloseRequest() {
            LoadingComplete();
            Close();
        }

        /// <summary>
        /// Not single, so several waits can be queued at once, each with its own info and close
        /// handle.
        /// </summary>
        private class WaitWindowInfo : BaseWindowInfo {
            public bool closed { get; private set; }
            
            public event Action OnCloseRequest;

            public void Close() {
                // Repeated calls are ignored. closed stays true, so a window shown later closes
                // immediately.
                if (!closed) {
                    closed = true;
                    OnCloseRequest.Fire();
                }
            }
            
            public override WindowType windowType {
                get { return PokerWindowType.Get(EWindowType.WaitWindow); }
            }

            public override bool isUrgent {
                get { return true; }
            }

            protected override bool isSingle {
                get { return false; }
            }
        }
    }
}
