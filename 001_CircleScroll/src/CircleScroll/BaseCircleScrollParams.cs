/*
 * Editor-created settings: moveDistance is the offset at full swing, minPerspectiveScale the edge
 * scale, tweenTime the tween length.
 */
using UnityEngine;

namespace CircleScroll
{
    [CreateAssetMenu(fileName = "BaseCircleScrollParams", menuName = "IxveVik/BaseCircleScrollParams")]
    public class BaseCircleScrollParams : ScriptableObject
    {
        public Vector2 moveDistance;
        public float minPerspectiveScale;
        public float tweenTime;
    }
}
