using UnityEngine;

namespace Utils.Ngui
{
    /// <summary>
    /// Top and bottom borders over a scroll view: each border is shown while the content goes on
    /// beyond that edge of the view. A disconnected bottom border stays shown whatever the
    /// content does; windows keep their bottom buttons in it.
    /// </summary>
    public class ScrollContentBorderView : MonoBehaviour
    {
        [SerializeField]
        protected GameObject _topBorder;

        [SerializeField]
        protected GameObject _bottomBorder;

        [SerializeField]
        protected Transform _bottomParent;

        /// <summary>
        /// How far (in pixels) the content must go beyond an edge before its border shows.
        /// </summary>
        [SerializeField]
        protected float _threshold = 1f;

        private UIScrollView _scrollView;
        private bool _isBottomConnected = true;

        public Transform bottomParent
        {
            get { return _bottomParent; }
        }

        public void Init(UIScrollView scrollView)
        {
            Unsubscribe();

            _scrollView = scrollView;
            _scrollView.panel.onClipMove += OnClipMove;

            UpdateBorders();
        }

        /// <summary>
        /// Like Init, but the bottom border is always shown.
        /// </summary>
        public void InitAndDisconnectBottom(UIScrollView scrollView)
        {
            _isBottomConnected = false;
            Init(scrollView);
        }

        private void OnDestroy()
        {
            Unsubscribe();
        }

        private void OnClipMove(UIPanel panel)
        {
            UpdateBorders();
        }

        private void UpdateBorders()
        {
            Vector4 clip = _scrollView.panel.finalClipRegion;
            Bounds content = _scrollView.bounds;

            float clipTop = clip.y + clip.w * 0.5f;
            float clipBottom = clip.y - clip.w * 0.5f;

            bool hasContentAbove = content.max.y - clipTop > _threshold;
            bool hasContentBelow = clipBottom - content.min.y > _threshold;

            if (_topBorder != null)
            {
                _topBorder.SetActive(hasContentAbove);
            }

            if (_bottomBorder != null)
            {
                _bottomBorder.SetActive(!_isBottomConnected || hasContentBelow);
            }
        }

        private void Unsubscribe()
        {
            if (_scrollView != null && _scrollView.panel != null)
            {
                _scrollView.panel.onClipMove -= OnClipMove;
            }
        }
    }
}
