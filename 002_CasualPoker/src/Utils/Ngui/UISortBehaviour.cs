using System.Collections.Generic;
using UnityEngine;

namespace Utils.Ngui
{
    /// <summary>
    /// Draws renderers that are not NGUI widgets (particles, meshes) in the NGUI order: right after
    /// the draw call of the chosen widget, or right before it when the behaviour sorts behind.
    /// </summary>
    public class UISortBehaviour : MonoBehaviour
    {
        [SerializeField]
        protected UIWidget _widget;

        [SerializeField]
        protected bool _inFrontSorting = true;

        [SerializeField]
        protected List<Renderer> _renderers = new List<Renderer>();

        private int _lastQueue = -1;

        public bool isInFrontSorting
        {
            get { return _inFrontSorting; }
        }

        /// <summary>
        /// Sorts against this widget instead of the one set on the component.
        /// </summary>
        public void SetOverrideWidget(UIWidget widget)
        {
            _widget = widget;
            _lastQueue = -1;
            UpdateSorting();
        }

        public void AddRenderers(IEnumerable<Renderer> renderers)
        {
            _renderers.AddRange(renderers);
            _lastQueue = -1;
            UpdateSorting();
        }

        private void Awake()
        {
            if (_renderers.Count == 0)
            {
                _renderers.AddRange(GetComponentsInChildren<Renderer>(true));
            }
        }

        private void LateUpdate()
        {
            UpdateSorting();
        }

        private void UpdateSorting()
        {
            if (_widget == null || _widget.drawCall == null)
            {
                return;
            }

            int queue = _widget.drawCall.renderQueue + (_inFrontSorting ? 1 : -1);
            if (queue == _lastQueue)
            {
                return;
            }

            _lastQueue = queue;
            foreach (Renderer r in _renderers)
            {
                if (r != null && r.sharedMaterial != null)
                {
                    r.material.renderQueue = queue;
                }
            }
        }
    }
}
