// Stand-in for DOTween's Tweener (DG.Tweening): a tween that moves one value from a start to an end.
using System;
using DG.Tweening.Core;

namespace DG.Tweening
{
    public abstract class Tweener : Tween
    {
        internal Tweener()
        {
        }
    }

    /// <summary>
    /// Moves a value read through a getter (at start, unless a start is given) to an end value,
    /// writing it through a setter. Yoyo loops run back, incremental loops keep adding the change.
    /// </summary>
    internal sealed class ValueTweener<T> : Tweener
    {
        private readonly DOGetter<T> _getter;
        private readonly DOSetter<T> _setter;
        private readonly Func<T, T, float, T> _lerpUnclamped;
        private readonly Func<T, T, T> _adjustEnd;
        private readonly bool _hasStart;
        private T _start;
        private T _end;

        public ValueTweener(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration,
            Func<T, T, float, T> lerpUnclamped, Func<T, T, T> adjustEnd = null)
        {
            _getter = getter;
            _setter = setter;
            _end = endValue;
            _lerpUnclamped = lerpUnclamped;
            _adjustEnd = adjustEnd;
            this.duration = duration;
        }

        public ValueTweener(DOSetter<T> setter, T startValue, T endValue, float duration, Func<T, T, float, T> lerpUnclamped)
            : this(null, setter, endValue, duration, lerpUnclamped)
        {
            _start = startValue;
            _hasStart = true;
        }

        internal override void Startup()
        {
            if (!_hasStart) _start = _getter();
            if (_adjustEnd != null) _end = _adjustEnd(_start, _end);
        }

        internal override void ApplyAt(int loop, float position)
        {
            // A destroyed target stops its tweens, as DOTween's safe mode does.
            var unityTarget = target as UnityEngine.Object;
            if (!ReferenceEquals(unityTarget, null) && unityTarget == null)
            {
                Kill();
                return;
            }

            float eased;
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
            {
                eased = EasedAt(duration - position);
            }
            else
            {
                eased = EasedAt(position);
                if (loopType == LoopType.Incremental) eased += loop;
            }

            _setter(_lerpUnclamped(_start, _end, eased));
        }
    }
}
