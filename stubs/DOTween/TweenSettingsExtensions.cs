// Stand-in for DOTween's TweenSettingsExtensions (DG.Tweening): chainable tween settings and callbacks.
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        /// <summary>
        /// A null or killed tween isn't skipped here; DOTween returns it unchanged.
        /// </summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.easeType = ease;
            t.customEase = null;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        /// <summary>-1 loops forever.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            // Loops below -1 stay as given, where DOTween turns them into -1.
            t.loops = loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        /// <summary>The id lets DOTween.Kill(id) find the tween.</summary>
        public static T SetId<T>(this T t, object id) where T : Tween
        {
            t.id = id;
            return t;
        }

        public static T SetAs<T>(this T t, TweenParams tweenParams) where T : Tween
        {
            t.delay = tweenParams.delay;
            t.easeType = tweenParams.easeType;
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onStart = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            s.AppendChild(t);
            return s;
        }
    }
}
