// Stand-in for DOTween's ShortcutExtensions (DG.Tweening): tweens of a Transform's position, scale and rotation.
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Vector(target, () => target.position, v => target.position = v, endValue, duration, snapping);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Vector(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, snapping);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Float(target, () => target.localPosition.y, y =>
            {
                var p = target.localPosition;
                p.y = snapping ? Round(y) : y;
                target.localPosition = p;
            }, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Vector(target, () => target.localScale, v => target.localScale = v, endValue, duration, false);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            return Float(target, () => target.localScale.x, x =>
            {
                var s = target.localScale;
                s.x = x;
                target.localScale = s;
            }, endValue, duration);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return Float(target, () => target.localScale.y, y =>
            {
                var s = target.localScale;
                s.y = y;
                target.localScale = s;
            }, endValue, duration);
        }

        /// <summary>Tweens the Euler angles; Fast turns each axis the short way (at most 180 degrees).</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotation(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration, mode);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotation(target, () => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration, mode);
        }

        /// <summary>Kills the tweens whose target or id is this component; returns how many.</summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }

        private static Tweener Float(Object target, DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            var t = new ValueTweener<float>(getter, setter, endValue, duration, DOTween.LerpFloat);
            t.target = target;
            return DOTween.Play(t);
        }

        private static Tweener Vector(Object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration, bool snapping)
        {
            var t = new ValueTweener<Vector3>(getter, setter, endValue, duration, (a, b, p) =>
            {
                var v = a + (b - a) * p;
                return snapping ? new Vector3(Round(v.x), Round(v.y), Round(v.z)) : v;
            });
            t.target = target;
            return DOTween.Play(t);
        }

        private static Tweener Rotation(Object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration, RotateMode mode)
        {
            // Every mode other than Fast goes straight to the end angles. DOTween's WorldAxisAdd
            // and LocalAxisAdd modes, which add the end value as a turn about the axes, are not
            // among this stub's modes.
            var t = new ValueTweener<Vector3>(getter, setter, endValue, duration, (a, b, p) => a + (b - a) * p,
                mode == RotateMode.Fast ? ShortestEnd : (System.Func<Vector3, Vector3, Vector3>)null);
            t.target = target;
            return DOTween.Play(t);
        }

        private static Vector3 ShortestEnd(Vector3 start, Vector3 end)
        {
            return new Vector3(start.x + ShortestTurn(start.x, end.x), start.y + ShortestTurn(start.y, end.y),
                start.z + ShortestTurn(start.z, end.z));
        }

        private static float ShortestTurn(float from, float to)
        {
            float d = (to - from) % 360f;
            if (d > 180f) d -= 360f;
            if (d < -180f) d += 360f;
            return d;
        }

        private static float Round(float v)
        {
            return (float)System.Math.Round(v);
        }
    }
}
