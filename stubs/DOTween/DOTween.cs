// Stand-in for DOTween's DOTween class (DG.Tweening): making generic tweens and sequences, killing by target or id.
using DG.Tweening.Core;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static Ease defaultEaseType = Ease.OutQuad;

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Play(new ValueTweener<float>(getter, setter, endValue, duration, LerpFloat));
        }

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return Play(new ValueTweener<int>(getter, setter, endValue, duration,
                (a, b, t) => (int)System.Math.Round(a + (b - a) * (double)t)));
        }

        public static Tweener To(DOGetter<long> getter, DOSetter<long> setter, long endValue, float duration)
        {
            return Play(new ValueTweener<long>(getter, setter, endValue, duration,
                (a, b, t) => (long)System.Math.Round(a + (b - a) * (double)t)));
        }

        /// <summary>A virtual tween: only the setter, from a fixed start value.</summary>
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            return Play(new ValueTweener<float>(setter, startValue, endValue, duration, LerpFloat));
        }

        public static Sequence Sequence()
        {
            return Play(new Sequence { easeType = Ease.Linear });
        }

        /// <summary>Kills every tween whose target or id is targetOrId; returns how many.</summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            int count = 0;
            foreach (var t in TweenManager.Snapshot())
            {
                if (t.IsActive() && (Matches(t.id, targetOrId) || Matches(t.target, targetOrId)))
                {
                    t.Kill(complete);
                    count++;
                }
            }
            return count;
        }

        // Engine objects match only themselves (a destroyed one compares equal to null); other ids by value.
        private static bool Matches(object a, object b)
        {
            if (ReferenceEquals(a, b)) return true;
            return a != null && !(a is UnityEngine.Object) && a.Equals(b);
        }

        internal static T Play<T>(T t) where T : Tween
        {
            TweenManager.Add(t);
            return t;
        }

        internal static float LerpFloat(float a, float b, float t)
        {
            return a + (b - a) * t;
        }
    }
}
