/*
 * Base for a scroll item that the controller places, scales and fades. Init must store the shared
 * params before SetPerspectiveScale or SetPosInScroll run, because both read them. Subclasses
 * supply alpha, depth and how data is shown or cleared.
 */
using UnityEngine;

namespace CircleScroll
{
    public abstract class BaseCircleScrollElement : MonoBehaviour, ICircleScrollElement
    {
        protected BaseCircleScrollParams _params;

        #region ICircleScrollElement

        public virtual void Init(BaseCircleScrollParams p)
        {
            _params = p;
        }

        /// <summary>
        /// Maps the cosine of the item's arc angle onto the range minPerspectiveScale to 1 on all
        /// three axes; for example, min 0.6 and value 0.5 give 0.8.
        /// </summary>
        public void SetPerspectiveScale(float value)
        {
            var scale = Mathf.Lerp(_params.minPerspectiveScale, 1f, value);
            transform.localScale = new Vector3(scale, scale, scale);
        }

        public abstract void SetAlpha(float value);

        public abstract void SetDepth(int value);

        public void SetPosInScroll(float value)
        {
            transform.localPosition = _params.moveDistance * value;
        }

        public void SetDataAndShow(ICircleScrollData data)
        {
            gameObject.SetActive(true);
            SetData(data);
        }

        public void ClearDataAndHide()
        {
            gameObject.SetActive(false);
            ClearData();
        }

        #endregion

        #region Abstract

        protected abstract void SetData(ICircleScrollData data);

        protected abstract void ClearData();

        #endregion
    }
}
