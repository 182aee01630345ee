/*
 * Presents one ability card in battle: in the user's hand, as a rival card, or in history. SetData
 * stores the view data, passes description data to the zoom animation, configures touch, builds
 * the inner card and sets animator triggers for apply type and boost. Touch events drive zoom and
 * the description panel. A successful drag freezes the card at its dragged pose and raises
 * OnApplyEvent, while a refused drag forwards the disable reason. Init runs once per pooled
 * instance through CheckInit.
 */
using System;
using CasualPoker.View.SceneViews.Heroes.Cards;
using UnityEngine;
using Utils.Ngui;

namespace CasualPoker.View.SceneViews.Battle.Abilities {
    public class BattleAbilityCardView : MonoBehaviour, IHasCardTouchController {
        private const int USER_GROUP_DEPTH = 0;
        private const int OPPONENT_GROUP_DEPTH = 1;

        public event Action<BattleAbilityCardView> OnApplyEvent;
        public event Action<CasualPoker.Model.Battle.Ability.EDisableReason> OnApplyFailedEvent;

        public AbilityCardView abilityCardPrefab;
        public BattleAbilityCardTouchController touchController;
        public BattleAbilityZoomAnimation zoomAnimation;
        public Animator mainAnimator;

        [SerializeField] protected Transform _cardViewParent;
        [SerializeField] protected UISortBehaviour _activeEffect;
        [SerializeField] public UISortBehaviour _passiveEffect;

        private AbilityCardView _cardView;
        private BAData _data;
        private Transform _mainTrans;
        private WidgetGroup _widgetGroup;

        public CasualPoker.Model.Battle.Ability.BattleAbility ability => _data.ability;
        public BAData extendedAbilityData => _data;
        public Transform mainTrans => _mainTrans;
        private bool hasAbility => ability != null;
        
        public void CheckInit(BAAnimationContext context) {
            // _mainTrans is set only by Init, so it serves as the initialised flag and touch
            // subscriptions are added once per instance.
            if (_mainTrans == null) {
                Init(context);
            }
        }

        public void SetData(BAData data) {
            _data = data;
            zoomAnimation.SetData(data.CreateDescData());
            SetDataInternal();
            _widgetGroup.groupDepth = _data.isUser ? USER_GROUP_DEPTH : OPPONENT_GROUP_DEPTH;
        }

        private void SetDataInternal() {
            // Order matters: touch settings come first, then the visuals, then ResetState, which
            // reads the touch state to choose zoom, and finally the hand triggers.
            touchController.SetEnabledVariables(_data.isClickable, _data.isCanBeApplied);
            ShowAbilityData();
            ResetState();
            SetHandTrigger();
        }

        public void ManualApply() {
            StartApplyAnimation();
        }

        public void ActivateApplyEffect() {
            // The colour trigger picks the side, and the shared activation trigger follows.
            mainAnimator.SetTrigger(_data.isUser ? "ColorMe" : "ColorOpponent");
            mainAnimator.SetTrigger("Activation");
            _passiveEffect.gameObject.SetActive(true);
        }

        public void OnMoveToTheHistory() {
            // A card moved to history stops taking clicks; its description shows the back and
            // carries no disable reason.
            _data.isClickable = false;
            _data.isHistory = true;
            zoomAnimation.SetData(_data.CreateDescData());
            touchController.SetEnabledVariables(_data.isClickable, _data.isCanBeApplied);
        }

        public void BeforeReturnToThePool() {
            HideEffects();
            ResetState();
        }

        public void ResetState() {
            touchController.ResetState();
            UpdateZoomState();
        }

        public void DisableAvailabilityEffect() {
            mainAnimator.SetTrigger("BoosterOff");
        }

        public void HideEffects() {
            mainAnimator.SetTrigger("BoosterOff");
            mainAnimator.SetTrigger("Default");
            _passiveEffect.gameObject.SetActive(false);
        }

        private void Init(BAAnimationContext context) {
            zoomAnimation.Init(context.zoomTarget, context.descView, context.animSettings);
            touchController.Init(context.touchState);
            touchController.OnZoom += OnZoom;
            touchController.OnZoomOut += OnZoomOut;
            touchController.OnApply += OnApply;
            touchController.OnApplyFailure += OnApplyFailure;
            touchController.OnSwitchToDragging += OnSwitchToDragging;
            touchController.OnSwitchToZoom += OnSwitchToZoom;
            _mainTrans = transform;
            // Both effects are sorted against the widget with the highest depth in the card's
            // group.
            _widgetGroup = gameObject.AddMissingComponent<WidgetGroup>();
            _widgetGroup.UpdateWidgets(true);
            var maxDepthWidget = _widgetGroup.GetMaxDepthWidget();
            _activeEffect.SetOverrideWidget(maxDepthWidget);
            _passiveEffect.SetOverrideWidget(maxDepthWidget);
        }

        private void OnZoom() {
            UpdateZoomState();
        }

        private void OnZoomOut() {
            UpdateZoomState();
        }

        private void OnSwitchToDragging() {
            zoomAnimation.HideDescription();
        }

        private void OnSwitchToZoom() {
            zoomAnimation.ShowDescription();
        }

        private void OnApply() {
            StartApplyAnimation();
            // The apply animation starts before listeners run; the hand slot detaches this view
            // when the event fires.
            OnApplyEvent.Fire(this);
        }

        private void StartApplyAnimation() {
            // Clicks are disabled first, so the following SetEnabledVariables turns the collider
            // off.
            _data.isClickable = false;
            AlignMainTransOnLastViewPosition();
            touchController.SetEnabledVariables(_data.isClickable, _data.isCanBeApplied);
            touchController.ResetState();
            zoomAnimation.InstantReset();
        }

        private void OnApplyFailure() {
            var disableReason = _data.CreateDescData().disableReason;
            // Null and the two neutral reasons are not reported. Rival and history cards always
            // give null here, because CreateDescData fills the reason only for clickable user
            // cards in hand.
            if (disableReason == null 
                || disableReason == CasualPoker.Model.Battle.Ability.EDisableReason.undefined 
                || (disableReason == CasualPoker.Model.Battle.Ability.EDisableReason.no && disableReason != null)) {
                return;
            }
            OnApplyFailedEvent.Fire(disableReason.Value);
        }

        private void AlignMainTransOnLastViewPosition() {
            _mainTrans.position = touchController.dragTrans.position;
            var myScale = touchController.dragTrans.lossyScale;
            // Converts the drag transform's world scale to a local scale: a lossy scale of 1.2
            // under a parent of 2 gives a local 0.6.
            var transScale = _mainTrans.parent != null ? _mainTrans.parent.lossyScale : Vector3.one;
            _mainTrans.localScale = new Vector3(myScale.x / transScale.x, myScale.y / transScale.y, myScale.z / transScale.z);
        }

        private void ShowAbilityData() {
            if (_cardView == null) {
                // The inner card is created once and reused whenever the pooled view gets new
                // data.
                _cardView = _cardViewParent.AddChildSimple(abilityCardPrefab, true, true);
            }
            _cardView.SetData(ability.ability, false, ability.state.usePrice);
            _cardView.SetLockedView(ability.state.wasUsed);
        }

        private void UpdateZoomState() {
            // Without an ability there are no card visuals to zoom, so the call is skipped.
            if (!hasAbility) {
                return;
            }
            if (IsNeedToBeZoomed()) {
                zoomAnimation.Zoom();
                if (!_data.isHistory) {
                    _cardView.StartLevitation();
                }
            } else {
                zoomAnimation.Unzoom();
                _cardView.StopLevitation();
            }
        }

        private bool IsShowAsEnabled() {
            return ability.state.enabled || !_data.isUser || _data.isHistory;
        }

        private bool IsNeedToBeZoomed() {
            // Hand and history cards follow the touch zoom; rival cards stay zoomed all the time.
            if (_data.isUser || _data.isHistory) {
                return touchController.isZoomed;
            }
            return true;
        }

        private void SetHandTrigger() {
            var isActiveInHand = _data.isCanBeApplied && _data.isClickable;
            // Triggers are set for a usable hand card and for every rival or history card; a hand
            // card that cannot be used has its effects hidden.
            if (isActiveInHand || (!_data.isUser || _data.isHistory)) {
                switch (_data.ability.ability.applyType) {
                    case CasualPoker.Model.Ability.AbilityData.EApplyType.BeforeAction:
                        mainAnimator.SetTrigger("AfterDealType");
                        break;
                    case CasualPoker.Model.Ability.AbilityData.EApplyType.BeforeDeal:
                        mainAnimator.SetTrigger("BeforeDealType");
                        break;
                }
                var boostTrigger = GetBoostTrigger(isActiveInHand);
                mainAnimator.SetTrigger(boostTrigger);
            } else {
                HideEffects();
            }
        }

        private string GetBoostTrigger(bool isActiveInHand) {
            // Only the first special chooses the booster, so Domination gives BoosterDomination
            // even on a usable card. Without such a special, a usable hand card gets CanBeUsed and
            // any other card gets BoosterOff.
            if (_data.ability.state.specials.Length > 0) {
                switch (_data.ability.state.specials[0]) {
                    case CasualPoker.Model.Battle.Specials.ECardSpecial.Domination:
                        return "BoosterDomination";
                    case CasualPoker.Model.Battle.Specials.ECardSpecial.Sequence:
                        return "BoosterSeries";
                }
            }
            if (isActiveInHand) {
                return "CanBeUsed";
            }
            return "BoosterOff";
        }

        BattleAbilityCardTouchController IHasCardTouchController.touchController => touchController;
    }
}
