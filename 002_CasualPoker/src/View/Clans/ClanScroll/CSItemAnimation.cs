/*
 * Editor-created asset holding the scale and easing settings for the item show and hide
 * animations; CSItem reads only the x and y of hideScale.
 */
using UnityEngine;

namespace CasualPoker.View.Clans.ClanScroll
{
    [CreateAssetMenu(fileName = "CSItemAnimation", menuName = "Casual Poker/CSItemAnimation")]
    public class CSItemAnimation : ScriptableObject
    {
        public Vector3 hideScale;
        public DG.Tweening.Ease easingY;
        public DG.Tweening.Ease easingX;
        public DG.Tweening.Ease easingHideX;
        public DG.Tweening.Ease easingHideY;
        public float animTime;
    }
}
