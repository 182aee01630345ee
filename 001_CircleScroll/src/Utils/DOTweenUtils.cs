/*
 * Extension that tweens a transform back to zero local position, unit scale and identity rotation,
 * all with the same time, delay and ease.
 */
using DG.Tweening;
using UnityEngine;

namespace Utils
{
    public static class DOTweenUtils
    {
        public static void AnimateToDefPos(this Transform trans, float animTime, Ease ease = Ease.Linear, float delay = 0f, TweenCallback onComplete = null)
        {
            // Kills running tweens on this transform so they don't fight the new ones.
            trans.DOKill(false);
            var tp = new TweenParams();
            tp.SetDelay(delay);
            tp.SetEase(ease);

            Tweener tween = trans.DOLocalMove(Vector3.zero, animTime);
            tween.SetAs(tp);
            if (onComplete != null)
            {
                // The callback goes only on the position tween. The scale and rotation tweens
                // share its time and delay, so they end together.
                tween.OnComplete(onComplete);
            }

            // A scale or rotation tween is created only when that value is off its default.
            if (trans.localScale != Vector3.one)
            {
                tween = trans.DOScale(Vector3.one, animTime);
                tween.SetAs(tp);
            }

            if (trans.localRotation != Quaternion.identity)
            {
                tween = trans.DOLocalRotate(Vector3.zero, animTime);
                tween.SetAs(tp);
            }
        }
    }
}
