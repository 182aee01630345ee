using UnityEngine;

namespace Scroll.Content
{
    /// <summary>
    /// Slot of a content scroll. It keeps its place in the layout; enabling it shows its content,
    /// disabling it hides the content and releases its view.
    /// </summary>
    public class BaseContentSlot : BaseNGUISlot
    {
        private BaseContent _content;
        private bool _isEnabled;

        public BaseContent content
        {
            get { return _content; }
        }

        public override bool isEnabled
        {
            get { return _isEnabled && _content != null; }
            set
            {
                _isEnabled = value;
                if (_content != null)
                {
                    _content.gameObject.SetActive(value);
                }
            }
        }

        /// <summary>
        /// Puts the content under this slot at its origin.
        /// </summary>
        public void SetContent(BaseContent c)
        {
            _content = c;
            Transform t = c.transform;
            t.SetParent(transform, false);
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            c.gameObject.SetActive(_isEnabled);
        }
    }
}
