/*
 * Runs several open/close animations as one. Show and Close start every child with a shared
 * completion handler, and the caller's callback fires once, after no child still reports itself in
 * progress. A child that finishes synchronously while the loop is still starting the others is
 * only noted. The check runs after the loop, so the callback cannot fire before every child has
 * started.
 */
using System;

namespace NorleTia.WinSystem {
    public class CompositeAnimation : IOpenCloseAnimation {
        private Action _onShowComplete;
        private Action _onCloseComplete;
        private bool _isStartingShow;
        private bool _showCompletedWhileStarting;
        private bool _isStartingClose;
        private bool _closeCompletedWhileStarting;

        private IOpenCloseAnimation[] _animArray;

        public CompositeAnimation(params IOpenCloseAnimation[] array) {
            _animArray = array;
        }

        /// <summary>
        /// True while any child is still showing; the completion handlers use it to wait for the
        /// last child.
        /// </summary>
        public bool isShowInProgress {
            get {
                foreach (var anim in _animArray) {
                    if (anim.isShowInProgress)
                        return true;
                }

                return false;
            }
        }

        public bool isCloseInProgress {
            get {
                foreach (var anim in _animArray) {
                    if (anim.isCloseInProgress)
                        return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Also drops pending callbacks, so a show or close interrupted here never reports
        /// completion.
        /// </summary>
        public void ResetToCloseState() {
            foreach (var anim in _animArray) {
                anim.ResetToCloseState();
            }

            _onCloseComplete = null;
            _onShowComplete  = null;
        }

        public void Show(Action onComplete) {
            _onShowComplete = onComplete;
            _isStartingShow = true;
            _showCompletedWhileStarting = false;

            // With an empty array no child calls back, so onComplete is never invoked.
            foreach (var anim in _animArray) {
                anim.Show(OnShowComplete);
            }

            _isStartingShow = false;
            if (_showCompletedWhileStarting)
                OnShowComplete();
        }

        public void Close(Action onComplete) {
            _onCloseComplete = onComplete;
            _isStartingClose = true;
            _closeCompletedWhileStarting = false;

            foreach (var anim in _animArray) {
                anim.Close(OnCloseComplete);
            }

            _isStartingClose = false;
            if (_closeCompletedWhileStarting)
                OnCloseComplete();
        }

        private void OnShowComplete() {
            if (_isStartingShow) {
                _showCompletedWhileStarting = true;
                return;
            }

            if (isShowInProgress)
                return;

            if (_onShowComplete != null) {
                // The callback is cleared before it runs, so later child completions cannot invoke
                // it a second time.
                var onComplete = _onShowComplete;
                _onShowComplete = null;
                onComplete();
            }
        }

        private void OnCloseComplete() {
            if (_isStartingClose) {
                _closeCompletedWhileStarting = true;
                return;
            }

            if (isCloseInProgress)
                return;

            if (_onCloseComplete != null) {
                var onComplete = _onCloseComplete;
                _onCloseComplete = null;
                onComplete();
            }
        }
    }
}
