/*
 * Clones one prefab under this object, resets its local position and scale, and gives every
 * element the same serialized params asset through Init.
 */
using UnityEngine;

namespace CircleScroll
{
    public class BaseCircleScrollFactory : MonoBehaviour, ICircleScrollElementFactory
    {
        [SerializeField]
        protected BaseCircleScrollElement _elementPrefab;

        [SerializeField]
        protected BaseCircleScrollParams _params;

        public ICircleScrollElement CreateElement()
        {
            var element = Instantiate(_elementPrefab, transform);
            element.transform.localPosition = Vector3.zero;
            element.transform.localScale = Vector3.one;
            element.Init(_params);
            return element;
        }
    }
}
