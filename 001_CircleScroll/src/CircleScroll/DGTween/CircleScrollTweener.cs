/*
 * Runs the controller's index tween with DOTween, from `from` to `to` over tweenTime with
 * tweenEase. Only one tween is held: starting another or calling ClearAll kills the current one
 * without completing it and drops its callback.
 */
using System;
using DG.Tweening;
using DG.Tweening.Core;

namespace CircleScroll.DGTween
{
    public class CircleScrollTweener : ICircleScrollTweener
    {
        private readonly DGCircleScrollParams _params;
        private Tweener _tweener;
        private Action _onComplete;

        public CircleScrollTweener(DGCircleScrollParams p)
        {
            _params = p;
        }

        public void Tween(Action<float> setValue, Action onComplete, float from, float to)
        {
            ClearAll();
            var setter = new DOSetter<float>(setValue.Invoke);
            _tweener = DOTween.To(setter, from, to, _params.tweenTime);
            _tweener.SetEase(_params.tweenEase);
            _tweener.OnComplete(OnTweenComplete);
            _onComplete = onComplete;
        }

        public void ClearAll()
        {
            if (_tweener != null)
            {
                _tweener.Kill(false);
                _tweener = null;
            }

            _onComplete = null;
        }

        private void OnTweenComplete()
        {
            // Fields are cleared before the callback runs, so a callback that starts a new tween
            // keeps it.
            _tweener = null;
            var onComplete = _onComplete;
            _onComplete = null;
            onComplete.Fire();
        }
    }
}
