/*
 * Ability card tween timings and eases, on top of the zoom settings; historyDelay is both the
 * history tween delay and BAApplyAnimation's pause after the apply effect.
 */
using CasualPoker.View.SceneViews.Battle.Common;
using UnityEngine;
using DG.Tweening;

namespace CasualPoker.View.SceneViews.Battle.Abilities
{
    [CreateAssetMenu(fileName = "BAAnimationSettings", menuName = "Casual Poker/BAAnimationSettings")]
    public class BAAnimationSettings : ZoomSettings
    {
        public float applyAnimTime;
        public Ease applyEase;

        public float historyDelay;
        public float historyAnimTime;
        public Ease historyEase;
        
        public float appearAnimTime;
        public Ease appearEase;
        public float rivalAbilityShowTime;
    }
}
