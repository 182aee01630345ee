/*
 * Applies angleEase from DOTween's EaseManager to the size of the progress over duration 1 and
 * restores the sign, so both sides bend alike.
 */
using DG.Tweening;
using DG.Tweening.Core.Easing;
using UnityEngine;

namespace CircleScroll.DGTween
{
    public class DGCircleScrollAngleModifier : ICircleScrollAngleModifier
    {
        private readonly DGCircleScrollParams _params;

        public DGCircleScrollAngleModifier(DGCircleScrollParams p)
        {
            _params = p;
        }

        public float ModifyAngleProgress(float progress)
        {
            return Mathf.Sign(progress) * EaseManager.Evaluate(_params.angleEase, (EaseFunction)null, Mathf.Abs(progress), 1f, 0f, 0f);
        }
    }
}
