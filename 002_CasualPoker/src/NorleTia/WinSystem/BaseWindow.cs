namespace NorleTia.WinSystem
{
    /// <summary>
    /// A window shown by the WinManager. Its life: Init once when registered; on show the object
    /// is activated, then OnBeforeOnShow, onShow(info) and the show animation (OnShowAnimFinished
    /// at its end); on close OnClose, OnCloseAnimStart and the close animation, after which
    /// OnBeforeClearState, OnClearState and Clear run, the object is deactivated and the WinManager
    /// is told.
    /// </summary>
    public abstract class BaseWindow : BaseWindowToRegister
    {
        private IOpenCloseAnimation _animation;
        private bool _inited;

        /// <summary>
        /// The info this window was opened with; null while closed.
        /// </summary>
        internal BaseWindowInfo shownInfo { get; private set; }

        internal bool isShowing { get; private set; }

        internal bool isClosing { get; private set; }

        /// <summary>
        /// Set by the WinManager: 0 for the top window, larger further down.
        /// </summary>
        public int sortingOrder { get; private set; }

        public virtual bool canBeClosedWithBackButton
        {
            get { return true; }
        }

        public bool isAnimationInProgress
        {
            get { return _animation != null && (_animation.isShowInProgress || _animation.isCloseInProgress); }
        }

        public override BaseWindow GetWindowInstance()
        {
            return this;
        }

        /// <summary>
        /// Starts closing. Does nothing if the window is not showing or already closing.
        /// </summary>
        public void Close()
        {
            if (!isShowing || isClosing)
            {
                return;
            }
            isClosing = true;
            OnClose();
            OnCloseAnimStart();
            GetAnimation().Close(CloseAnimFinished);
        }

        /// <summary>
        /// Closes unless an animation is running.
        /// </summary>
        public virtual void TryClose()
        {
            if (isAnimationInProgress || !isShowing || isClosing)
            {
                return;
            }
            Close();
        }

        protected void SetSortingOrder(int order)
        {
            sortingOrder = order;
            SortingOrderUpdatedHandler(order);
        }

        // ---------- called by WinManager ----------

        internal void InitOnce()
        {
            if (_inited)
            {
                return;
            }
            _inited = true;
            Init();
        }

        internal void ShowInternal(BaseWindowInfo windowInfo)
        {
            InitOnce();
            shownInfo = windowInfo;
            isShowing = true;
            isClosing = false;
            gameObject.SetActive(true);
            OnBeforeOnShow();
            onShow(windowInfo);
            // A window that closed itself in onShow plays its close, not its show.
            if (!isClosing)
            {
                GetAnimation().Show(OnShowAnimFinished);
            }
        }

        internal void UpdateSortingOrder(int order)
        {
            SetSortingOrder(order);
        }

        /// <summary>
        /// Closes at once without animation (restart).
        /// </summary>
        internal void ResetInternal()
        {
            if (!isShowing)
            {
                return;
            }
            GetAnimation().ResetToCloseState();
            if (!isClosing)
            {
                OnClose();
            }
            FinishClose();
        }

        // ---------- for subclasses ----------

        protected virtual void Init()
        {
        }

        protected virtual void OnBeforeOnShow()
        {
        }

        protected virtual void onShow(BaseWindowInfo info)
        {
        }

        protected virtual void OnShowAnimFinished()
        {
        }

        protected virtual void OnClose()
        {
        }

        protected virtual void OnCloseAnimStart()
        {
        }

        protected virtual void OnBeforeClearState()
        {
        }

        protected virtual void OnClearState()
        {
        }

        /// <summary>
        /// Drops what the window holds from its last show: runs after every close and when the
        /// window is destroyed, so also possibly before any show.
        /// </summary>
        protected virtual void Clear()
        {
        }

        protected virtual void SortingOrderUpdatedHandler(int order)
        {
        }

        protected virtual IOpenCloseAnimation CreateOpenCloseAnimation()
        {
            return new WindowEmptyAnimation();
        }

        /// <summary>
        /// A window destroyed while showing (e.g. with its scene) leaves the WinManager's list.
        /// </summary>
        private void OnDestroy()
        {
            Clear();
            if (isShowing)
            {
                isShowing = false;
                isClosing = false;
                shownInfo = null;
                WinManager.instance.OnWindowClosedInternal(this);
            }
        }

        private IOpenCloseAnimation GetAnimation()
        {
            if (_animation == null)
            {
                _animation = CreateOpenCloseAnimation() ?? new WindowEmptyAnimation();
            }
            return _animation;
        }

        private void CloseAnimFinished()
        {
            if (!isClosing)
            {
                return;
            }
            FinishClose();
        }

        private void FinishClose()
        {
            OnBeforeClearState();
            OnClearState();
            Clear();
            isShowing = false;
            isClosing = false;
            shownInfo = null;
            if (this != null)
            {
                gameObject.SetActive(false);
            }
            WinManager.instance.OnWindowClosedInternal(this);
        }
    }
}
