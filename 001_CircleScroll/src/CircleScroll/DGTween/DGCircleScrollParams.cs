/*
 * Adds DOTween eases: tweenEase for the index tween, angleEase for spacing along the arc.
 */
using DG.Tweening;
using UnityEngine;

namespace CircleScroll.DGTween
{
    [CreateAssetMenu(fileName = "DGCircleScrollParams", menuName = "IxveVik/DGCircleScrollParams")]
    public class DGCircleScrollParams : BaseCircleScrollParams
    {
        public Ease tweenEase;
        public Ease angleEase;
    }
}
