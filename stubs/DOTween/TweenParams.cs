// Stand-in for DOTween's TweenParams (DG.Tweening): settings kept once and applied to tweens with SetAs.
namespace DG.Tweening
{
    public class TweenParams
    {
        internal float delay;
        internal Ease easeType = DOTween.defaultEaseType;

        public TweenParams SetDelay(float delay)
        {
            this.delay = delay;
            return this;
        }

        public TweenParams SetEase(Ease ease)
        {
            easeType = ease;
            return this;
        }
    }
}
