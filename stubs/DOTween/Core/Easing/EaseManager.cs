// Stand-in for DOTween's EaseManager (DG.Tweening.Core.Easing): the standard ease curves, 0..1 in, eased 0..1 out.
using System;

namespace DG.Tweening.Core.Easing
{
    public static class EaseManager
    {
        private const float HalfPi = (float)(Math.PI / 2);
        private const float TwoPi = (float)(Math.PI * 2);

        /// <summary>
        /// Eased progress of time within duration. A custom function, when given, is used instead
        /// of the ease type. Unset falls back to OutQuad, the default ease.
        /// </summary>
        public static float Evaluate(Ease easeType, EaseFunction customEase, float time, float duration, float overshootOrAmplitude, float period)
        {
            if (customEase != null)
            {
                return customEase(time, duration, overshootOrAmplitude, period);
            }

            if (duration <= 0f)
            {
                return 1f;
            }

            float t = time / duration;
            float s = overshootOrAmplitude;
            switch (easeType)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - (float)Math.Cos(t * HalfPi);
                case Ease.OutSine: return (float)Math.Sin(t * HalfPi);
                case Ease.InOutSine: return -0.5f * ((float)Math.Cos(Math.PI * t) - 1f);
                case Ease.InQuad: return t * t;
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: return 1f - Pow(1f - t, 3);
                case Ease.InOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - 4f * Pow(1f - t, 3);
                case Ease.InQuart: return Pow(t, 4);
                case Ease.OutQuart: return 1f - Pow(1f - t, 4);
                case Ease.InOutQuart: return t < 0.5f ? 8f * Pow(t, 4) : 1f - 8f * Pow(1f - t, 4);
                case Ease.InQuint: return Pow(t, 5);
                case Ease.OutQuint: return 1f - Pow(1f - t, 5);
                case Ease.InOutQuint: return t < 0.5f ? 16f * Pow(t, 5) : 1f - 16f * Pow(1f - t, 5);
                case Ease.InExpo: return t <= 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1f));
                case Ease.OutExpo: return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
                case Ease.InOutExpo:
                    if (t <= 0f) return 0f;
                    if (t >= 1f) return 1f;
                    return t < 0.5f ? 0.5f * (float)Math.Pow(2, 20 * t - 10) : 1f - 0.5f * (float)Math.Pow(2, -20 * t + 10);
                case Ease.InCirc: return 1f - (float)Math.Sqrt(1f - t * t);
                case Ease.OutCirc: return (float)Math.Sqrt(1f - (t - 1f) * (t - 1f));
                case Ease.InOutCirc:
                    return t < 0.5f
                        ? 0.5f * (1f - (float)Math.Sqrt(1f - 4f * t * t))
                        : 0.5f * ((float)Math.Sqrt(1f - (2f * t - 2f) * (2f * t - 2f)) + 1f);
                case Ease.InBack: return t * t * ((s + 1f) * t - s);
                case Ease.OutBack: t -= 1f; return t * t * ((s + 1f) * t + s) + 1f;
                case Ease.InOutBack:
                    s *= 1.525f;
                    if (t < 0.5f)
                    {
                        t *= 2f;
                        return 0.5f * (t * t * ((s + 1f) * t - s));
                    }
                    t = 2f * t - 2f;
                    return 0.5f * (t * t * ((s + 1f) * t + s) + 2f);
                // InElastic is built here as 1 minus OutElastic run backwards, while DOTween's own
                // InElastic flips the sign of the phase, so the wobbles fall at other times here,
                // though the curve still starts at 0 and ends at 1.
                case Ease.InElastic: return 1f - Elastic(1f - t, s, period, duration);
                case Ease.OutElastic: return Elastic(t, s, period, duration);
                case Ease.InOutElastic:
                    return t < 0.5f
                        ? 0.5f * (1f - Elastic(1f - 2f * t, s, period, duration))
                        : 0.5f * (1f + Elastic(2f * t - 1f, s, period, duration));
                case Ease.InBounce: return 1f - Bounce(1f - t);
                case Ease.OutBounce: return Bounce(t);
                case Ease.InOutBounce: return t < 0.5f ? 0.5f * (1f - Bounce(1f - 2f * t)) : 0.5f * (1f + Bounce(2f * t - 1f));
                default: return 1f - (1f - t) * (1f - t); // OutQuad, also for Unset
            }
        }

        private static float Pow(float v, int n)
        {
            float r = 1f;
            for (int i = 0; i < n; i++) r *= v;
            return r;
        }

        // Out-elastic at t (0..1): overshoots around 1 and settles; amplitude below 1 counts as 1.
        private static float Elastic(float t, float amplitude, float period, float duration)
        {
            if (t <= 0f) return 0f;
            if (t >= 1f) return 1f;
            // A period of zero or less falls back to 0.3 of the duration, while DOTween takes that
            // default only for a period of exactly zero and uses a negative period as given.
            float p = period > 0f ? period / duration : 0.3f;
            float a = amplitude < 1f ? 1f : amplitude;
            float phase = amplitude < 1f ? p / 4f : p / TwoPi * (float)Math.Asin(1f / a);
            return a * (float)Math.Pow(2, -10 * t) * (float)Math.Sin((t - phase) * TwoPi / p) + 1f;
        }

        private static float Bounce(float t)
        {
            if (t < 1f / 2.75f) return 7.5625f * t * t;
            if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
            if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
            t -= 2.625f / 2.75f;
            return 7.5625f * t * t + 0.984375f;
        }
    }
}
