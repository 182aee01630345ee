using System;
using UnityEngine;

namespace Scroll
{
    /// <summary>
    /// Lets the horizontal scroll of a panel follow a drag only when the drag goes mostly along
    /// it: when less than the given share of the touch's total movement is horizontal, the panel is
    /// put back where the drag began, so a vertical drag scrolls only the content inside.
    /// </summary>
    public class ScrollDirectionController : IDisposable
    {
        private readonly UIPanel _panel;
        private readonly UIScrollView _scrollView;
        private readonly float _minHorizontalShare;

        private Vector3 _dragStartPos;
        private bool _isRestoring;

        public ScrollDirectionController(UIPanel panel, float minHorizontalShare)
        {
            _panel = panel;
            _minHorizontalShare = minHorizontalShare;
            _scrollView = panel.GetComponent<UIScrollView>();
            _dragStartPos = panel.cachedTransform.localPosition;

            if (_scrollView != null)
            {
                _scrollView.onDragStarted += OnDragStarted;
            }
            _panel.onClipMove += OnClipMove;
        }

        public void Dispose()
        {
            if (_scrollView != null)
            {
                _scrollView.onDragStarted -= OnDragStarted;
            }
            if (_panel != null)
            {
                _panel.onClipMove -= OnClipMove;
            }
        }

        private void OnDragStarted()
        {
            _dragStartPos = _panel.cachedTransform.localPosition;
        }

        private void OnClipMove(UIPanel panel)
        {
            if (_isRestoring || _scrollView == null || !_scrollView.isDragging)
            {
                return;
            }

            UICamera.MouseOrTouch touch = UICamera.currentTouch;
            if (touch == null)
            {
                return;
            }

            Vector2 total = touch.totalDelta;
            float length = total.magnitude;
            if (length <= 0f || Mathf.Abs(total.x) / length >= _minHorizontalShare)
            {
                return;
            }

            Vector3 back = _dragStartPos - _panel.cachedTransform.localPosition;
            back.y = 0f;
            back.z = 0f;
            if (back.sqrMagnitude > 0f)
            {
                _isRestoring = true;
                _scrollView.MoveRelative(back);
                _isRestoring = false;
            }
        }
    }
}
