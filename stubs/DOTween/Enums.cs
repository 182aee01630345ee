// Stand-in for DOTween's enums and callback delegates (DG.Tweening): ease types, loop and rotate modes.
namespace DG.Tweening
{
    /// <summary>Ease curves; Unset falls back to the default ease (OutQuad).</summary>
    public enum Ease
    {
        Unset, Linear,
        InSine, OutSine, InOutSine,
        InQuad, OutQuad, InOutQuad,
        InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart,
        InQuint, OutQuint, InOutQuint,
        InExpo, OutExpo, InOutExpo,
        InCirc, OutCirc, InOutCirc,
        InElastic, OutElastic, InOutElastic,
        InBack, OutBack, InOutBack,
        InBounce, OutBounce, InOutBounce
    }

    public enum LoopType
    {
        Restart,
        Yoyo,
        Incremental
    }

    public enum RotateMode
    {
        /// <summary>Shortest way (each axis turns at most 180 degrees).</summary>
        Fast,
        /// <summary>Straight to the end angles, beyond 360 if asked.</summary>
        FastBeyond360
    }

    public delegate void TweenCallback();

    public delegate float EaseFunction(float time, float duration, float overshootOrAmplitude, float period);
}
