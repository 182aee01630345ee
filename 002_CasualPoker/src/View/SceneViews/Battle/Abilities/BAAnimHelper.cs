/*
 * Shared tween steps for ability cards: one kills a view's tweens before pooling it, the other
 * reparents a card and tweens it to its default position.
 */
using UnityEngine;
using DG.Tweening;
using Utils;

namespace CasualPoker.View.SceneViews.Battle.Abilities {

    public static class BAAnimHelper {

        public static void ReturnViewToThePool(BattleAbilityCardView v, BACardPool cp) {
            v.mainTrans.DOKill();
            cp.ReturnToThePool(v);
        }

        public static void StartAnimation(BattleAbilityCardView cardView, Transform parent, float animTime, Ease ease, TweenCallback tc, float delay) {
            cardView.DisableAvailabilityEffect();
            // Keeps the world position, so the tween starts from where the card is.
            cardView.mainTrans.SetParent(parent, true);
            NGUITools.MarkParentAsChanged(cardView.gameObject);
            DOTweenUtils.AnimateToDefPos(cardView.mainTrans, animTime, ease, delay, tc);
        }
    }
}
