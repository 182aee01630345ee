/*
 * Base view for one clan event in the scroll list. It stores the event, fills the optional time,
 * user name and message labels, and plays scale-plus-alpha show and hide animations. Init must run
 * first, because it builds the alpha animation the other methods use. A shared timer refreshes the
 * relative time label until the state is cleared or the object is destroyed. When a hide animation
 * finishes, the item reports it through the shared events, and the scroll manager then removes
 * that event's data.
 */
using JetBrains.Annotations;
using NorleTia;
using CasualPoker;
using CasualPoker.Logic.Controllers.Localization;
using CasualPoker.Model.Clans.Events;
using DG.Tweening;
using UnityEngine;

namespace CasualPoker.View.Clans.ClanScroll
{
    public class CSItem : MonoBehaviour
    {
        /// <summary>
        /// Refresh period handed to the shared timer for the time label.
        /// </summary>
        private const float UPDATE_LABEL_PERIOD = 11;
        private const int MAX_VALUES_IN_TIME = 1;

        [SerializeField] protected UIWidget _boundsWidget;

        [SerializeField] protected UILabel _timeLabel;
        [SerializeField] protected UILabel _userNameLabel;
        [SerializeField] protected UILabel _messageLabel;

        /// <summary>
        /// Shared animation settings asset; animTime drives both the scale tweens and the alpha
        /// animation.
        /// </summary>
        [SerializeField] protected CSItemAnimation _animParams;

        /// <summary>
        /// True from RunHideAnimation until the hide finishes or is cut short; while it is set,
        /// ClearTweener reports the hide as complete.
        /// </summary>
        private bool _isHidingAnimation;
        private RectAlphaAnimation _alphaAnimation;
        
        public int height { get { return _boundsWidget.height; } }
        
        public ClanEvent eventData { get; private set; }
        public ClanEventType simplifiedDataType { get; private set; }
        protected CSItemParams itemParams { get; private set; }

        public void Init(CSItemParams ip, ClanEventType et)
        {
            itemParams = ip;
            simplifiedDataType = et;
            
            UIWidget widget = NGUITools.AddMissingComponent<UIWidget>(gameObject);
            _alphaAnimation = new RectAlphaAnimation(widget, _animParams.animTime, false);
            _alphaAnimation.SetCurrentAsShowAlpha();
            
            OnInit();
        }

        public void SetData(ClanEvent data)
        {
            // Dropping the flag first keeps ClearTweener from sending HideComplete, which would
            // remove the data this view is about to show.
            if (_isHidingAnimation)
            {
                Log.Error("[CSItem] SetData() hiding animation in progress");
                _isHidingAnimation = false;
            }
            
            // Runs before eventData changes, so subclasses can compare the old and new events.
            OnBeforeSetNewData(data);
            
            ClearTweener();

            eventData = data;
            UpdateView(eventData);
            
            // height is read from the bounds widget, so its anchors are refreshed to match the new
            // content.
            _boundsWidget.ResetAndUpdateAnchors();
        }

        public void ClearState()
        {
            // If a hide is running, this ends it by sending HideComplete before the state is
            // dropped.
            ClearTweener();
            ClearStateInternal();
        }
        
        public void RunShowAnimation()
        {
            RunTweener(false);
        }

        public void RunHideAnimation()
        {
            // The completion callback goes on the vertical tweener; both axes use the same
            // duration.
            var tweener = RunTweener(true);

            tweener.OnComplete(OnHideComplete);

            // Set after RunTweener, because its ClearTweener call would otherwise treat this new
            // hide as an interrupted one.
            _isHidingAnimation = true;
        }
        
        #region Event Handler
        
        [UsedImplicitly]
        public void OnClickViewUserProfile()
        {
            itemParams.itemEvents.SendViewUserProfile(this);
        }

        #endregion
        
        /// <summary>
        /// Removes the timer callback so it doesn't run on a destroyed item.
        /// </summary>
        protected void OnDestroy()
        {
            ClearStateInternal();
        }
        
        protected virtual void OnInit()
        {
        }

        protected virtual void ClearStateInternal()
        {
            eventData = null;
            
            Singleton<Timer>.instance.Remove(UpdateTimeLabel);
        }
        
        protected virtual void OnBeforeSetNewData(ClanEvent newEvent)
        {
        }
        
        protected virtual void UpdateView(ClanEvent data)
        {
            if (_timeLabel != null)
            {
                // Removing before adding keeps a single timer registration per item when data is
                // set repeatedly.
                Singleton<Timer>.instance.Remove(UpdateTimeLabel);
                Singleton<Timer>.instance.AddTickTimer(UpdateTimeLabel, UPDATE_LABEL_PERIOD);
                
                UpdateTimeLabel();
            }
            
            if (_userNameLabel != null)
            {
                _userNameLabel.cachedGameObject.SetActive(data.isUserValid);
                if (data.isUserValid)
                {
                    _userNameLabel.text = data.user.name;
                }
            }

            if (_messageLabel != null)
            {
                _messageLabel.text = data.message;
            }
        }

        private void UpdateTimeLabel()
        {
            // The callback unregisters itself once there is no event to show.
            if (eventData == null || _timeLabel == null)
            {
                Singleton<Timer>.instance.Remove(UpdateTimeLabel);
                return;
            }

            // Elapsed time in the timestamps' own units, e.g. a current stamp of 1000 and a
            // time_add of 880 give 120.
            long elapsed = TimeUtils.GetTimeStampAsLong() - eventData.time_add;
            _timeLabel.text = LocalizationHelper.GetAgoTime((int)elapsed, true, MAX_VALUES_IN_TIME);
        }
        
        #region Service
        
        // Перед повторным запуском в случае если твинер ещё не отработал, его нужно как минимум пропустить
        private void ClearTweener()
        {
            if (_isHidingAnimation)
            {
                Debug.LogWarning("[CSItem] hide animation is terminated");
                OnHideComplete();
            }
            
            // Stops any scale tween on this transform and restores full scale, so the next
            // animation starts from a known state.
            transform.DOKill();
            transform.localScale = Vector3.one;
            
            _alphaAnimation.ResetAll();
        }
        
        private Tweener RunTweener(bool hide)
        {
            ClearTweener();

            if (hide)
            {
                _alphaAnimation.Hide();
            }
            else
            {
                _alphaAnimation.Show();
            }

            SetupTweener(true, hide);
            Tweener tweener = SetupTweener(false, hide);

            return tweener;
        }

        private Tweener SetupTweener(bool horizontal, bool hide)
        {
            Tweener tweener;
            // A show tweens from hideScale to 1 and a hide from 1 to hideScale, e.g. hideScale.x
            // of 0.5 shows X from 0.5 to 1.
            float from = 1;
            float to = 1;
            
            Ease ease;
            
            if (horizontal)
            {
                if (hide)
                {
                    ease = _animParams.easingHideX;
                    to = _animParams.hideScale.x;
                }
                else
                {
                    ease = _animParams.easingX;
                    from = _animParams.hideScale.x;
                }
                
                transform.SetScaleX(from);
                tweener = transform.DOScaleX(to, _animParams.animTime);
            }
            else
            {
                if (hide)
                {
                    ease = _animParams.easingHideY;
                    to = _animParams.hideScale.y;
                }
                else
                {
                    ease = _animParams.easingY;
                    from = _animParams.hideScale.y;
                }
                
                transform.SetScaleY(from);
                tweener = transform.DOScaleY(to, _animParams.animTime);
            }

            tweener.SetEase(ease);
            
            return tweener;
        }
        
        private void OnHideComplete()
        {
            // Cleared before notifying, so a listener that calls SetData or ClearState doesn't see
            // a hide still running.
            _isHidingAnimation = false;
            
            itemParams.itemEvents.SendHideComplete(this);
        }
        #endregion
    }
}
