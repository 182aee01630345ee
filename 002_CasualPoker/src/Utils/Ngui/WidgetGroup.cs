using System.Collections.Generic;
using UnityEngine;

namespace Utils.Ngui
{
    /// <summary>
    /// Moves the depths of all widgets under this object together: groupDepth is added to each
    /// widget's depth as first read, so their order inside the group stays the same.
    /// </summary>
    public class WidgetGroup : MonoBehaviour
    {
        private readonly List<UIWidget> _widgets = new List<UIWidget>();
        private readonly List<int> _baseDepths = new List<int>();
        private int _groupDepth;
        private bool _isCollected;

        public int groupDepth
        {
            get { return _groupDepth; }
            set
            {
                _groupDepth = value;
                ApplyDepth();
            }
        }

        /// <summary>
        /// Reads the widgets under this object again, with their current depths (less the group
        /// depth) as their base depths.
        /// </summary>
        public void UpdateWidgets(bool includeInactive)
        {
            _widgets.Clear();
            _baseDepths.Clear();

            foreach (UIWidget w in GetComponentsInChildren<UIWidget>(includeInactive))
            {
                _widgets.Add(w);
                _baseDepths.Add(_isCollected ? w.depth - _groupDepth : w.depth);
            }

            _isCollected = true;
        }

        /// <summary>
        /// The widget drawn on top of the group, or null for an empty group.
        /// </summary>
        public UIWidget GetMaxDepthWidget()
        {
            CollectOnce();

            UIWidget result = null;
            foreach (UIWidget w in _widgets)
            {
                if (w != null && (result == null || w.depth > result.depth))
                {
                    result = w;
                }
            }

            return result;
        }

        private void ApplyDepth()
        {
            CollectOnce();

            for (int i = 0; i < _widgets.Count; i++)
            {
                if (_widgets[i] != null)
                {
                    _widgets[i].depth = _baseDepths[i] + _groupDepth;
                }
            }
        }

        private void CollectOnce()
        {
            if (!_isCollected)
            {
                int depth = _groupDepth;
                _groupDepth = 0;
                UpdateWidgets(true);
                _groupDepth = depth;
            }
        }
    }
}
