/*
 * Card view for one ability. Init creates the inner view, matches its layer and turns the view's
 * buttons, the click collider and long presses into three events: a click, a request to use the
 * card (with whether it came from a long press) and a request to open its window. SetData shows
 * the ability, dims the lock elements when it is not opened and resets animations. The animation
 * object is made by an overridable factory so subclasses can supply another animation type.
 */
using System;
using CasualPoker.Model.Ability;
using JetBrains.Annotations;
using UnityEngine;


namespace CasualPoker.View.SceneViews.Heroes.Cards
{
    public class AbilityCard : MonoBehaviour
    {
        public event Action<AbilityCard> OnClick;
        public event Action<AbilityCard, bool> OnUseRequested;
        public event Action<AbilityCard> OnRequestToOpenWindow;

        [SerializeField] protected MenuAbilityCardView _viewPrefab;
        [SerializeField] protected Transform _viewParent;
        [SerializeField] protected Collider _clickCollider;
        [SerializeField] protected Transform _animTransform;
        /// <summary>
        /// Alpha for the lock elements of an unopened ability; opened ones use 1.
        /// </summary>
        [SerializeField] protected float _lockedAlpha;

        private MenuAbilityCardView _view;
        private bool _isOpened;

        protected AbilityCardAnimations _animations;

        public bool isInHand
        {
            get { return view.isInHand; }
            set { view.isInHand = value; }
        }

        /// <summary>
        /// Read from the inner view, so it is valid only after Init and SetData.
        /// </summary>
        public AbilityData data => view.cardView.data;
        protected MenuAbilityCardView view => _view;

        public virtual void Init()
        {
            _view = GameObjectUtils.AddChildSimple(_viewParent, _viewPrefab);
            // The instantiated view takes on this card's layer so it renders and receives input
            // with the card.
            GameObjectUtils.SetLayerRecursively(transform, gameObject.layer);
            view.OnUseClicked += ClickUseHandler;
            view.OnInfoClicked += ClickOpenWindowHandler;
            // Info and update clicks both only request the card's window.
            view.OnUpdateClicked += ClickOpenWindowHandler;
            eventListener.onClick += ClickHandler;
            
            _animations = CreateAnimations(_animTransform);
        }
        
        public void SetData(AbilityData data, bool isOpened)
        {
            _view.SetData(data, isOpened);
            _view.SetLockElementsAlpha(isOpened ? 1 : _lockedAlpha);
            _isOpened = isOpened;
            // Any running scale or drag animation is cleared whenever new data is shown.
            ResetAll();
        }

        protected void OnDestroy()
        {
            ResetAll();
        }

        public void SetClickColliderEnabled(bool value)
        {
            _clickCollider.enabled = value;
        }

        public void EnableLockedView()
        {
            view.EnableLockedView(true);
        }

        public void EnableSimplifiedView()
        {
            view.EnableSimplifiedView(true);
        }

        /// <summary>
        /// NGUI's UIEventListener.Get returns the listener on the collider's object, adding one if
        /// needed.
        /// </summary>
        protected UIEventListener eventListener => UIEventListener.Get(_clickCollider.gameObject);

        public virtual void ResetAll()
        {
            _animations.ResetAll();
        }

        protected virtual AbilityCardAnimations CreateAnimations(Transform trans)
        {
            return new AbilityCardAnimations(trans);
        }

        private void ClickUseHandler()
        {
            OnUseRequested.Fire(this, false);
        }

        /// <summary>
        /// Has no direct callers in the shown code, as its attribute notes; fires a use request
        /// flagged as a long press, but only for an opened ability.
        /// </summary>
        [UsedImplicitly]
        private void OnLongPress()
        {
            if (_isOpened)
            {
                OnUseRequested.Fire(this, true);
            }
        }

        protected virtual void ClickHandler(GameObject go)
        {
            // A click both notifies listeners and requests the card's window.
            OnClick.Fire(this);
            ClickOpenWindowHandler();
        }

        private void ClickOpenWindowHandler()
        {
            OnRequestToOpenWindow.Fire(this);
        }
    }
}
