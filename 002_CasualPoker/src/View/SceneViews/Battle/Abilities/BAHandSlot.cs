/*
 * Manages one slot in the user's ability hand. When a usable ability arrives, the slot borrows a
 * card view from the pool, flies it in from a start transform, and relays the view's apply and
 * failure events. When the slot is emptied, it resets the view, waits a frame, returns the view to
 * the pool and deactivates itself. A view applied by touch or by ManualApply is detached and
 * handed to the caller, so the slot borrows a fresh view next time.
 */
using System;
using System.Collections;
using CasualPoker.Model.Battle.Ability;
using Utils;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle.Abilities {
    public class BAHandSlot : MonoBehaviour {
        private const int HIDE_FRAME_DELAY = 1;
        public event Action<BattleAbilityCardView> OnSelectEvent;
        public event Action<EDisableReason> OnApplyFailedEvent;

        [SerializeField] protected Transform _viewParent;

        private BACardPool _cardPool;
        private BAData _data;
        private BAAnimationSettings _settings;
        private BattleAbilityCardView _view;
        private Transform _startAppearPos;
        private Coroutine _hideCoroutine;

        public BAData data => _data;
        
        public void Init(BACardPool cardPool, BAAnimationSettings settings, Transform startAppearPos) {
            _cardPool = cardPool;
            _startAppearPos = startAppearPos;
            _settings = settings;
            // Hand slots always describe clickable user cards outside history.
            _data = new BAData() {
                isClickable = true,
                isUser = true,
                isHistory = false
            };
        }

        public void SetData(BattleAbility ba) {
            // Stops a pending hide so that it cannot pool the view about to be reused.
            ClearCoroutine();
            // An ability without data counts as empty and starts hiding the slot.
            if (ba != null && ba.isHasData) {
                gameObject.SetActive(true);
                SetDataInternal(ba);
                _view.SetData(_data);
            } else {
                _data.ability = null;
                ResetState();
            }
        }

        public void ResetState() {
            ClearCoroutine();
            if (_view != null) {
                _view.ResetState();
                _view.HideEffects();
                _hideCoroutine = StartCoroutine(Hide());
            } else {
                gameObject.SetActive(false);
            }
        }

        public BattleAbilityCardView ManualApply() {
            if (_view == null) {
                Debug.LogError("[BAHandSlot] ManualApply() _view is null");
                return null;
            }
            // The view is detached before it is applied, so a later ResetState or Hide on this
            // slot no longer touches or pools it. Ownership passes to the caller.
            var copyOfView = _view;
            CleanupViewCallbacks();
            _view = null;
            copyOfView.ManualApply();
            return copyOfView;
        }

        private void ClearCoroutine() {
            if (_hideCoroutine != null) {
                StopCoroutine(_hideCoroutine);
                _hideCoroutine = null;
            }
        }

        private IEnumerator Hide() {
            var frameCounter = 0;
            while (frameCounter < HIDE_FRAME_DELAY) {
                yield return null;
                frameCounter++;
            }
            _hideCoroutine = null;
            // Checked again because the view may have been detached by ManualApply or a selection
            // during the wait.
            if (_view != null) {
                CleanupViewCallbacks();
                _cardPool.ReturnToThePool(_view);
                _view = null;
            }
            gameObject.SetActive(false);
        }

        private void SetDataInternal(BattleAbility ba) {
            CheckViewCreation();
            _data.ability = ba;
        }

        private void CheckViewCreation() {
            // An existing view is reused, so the appear animation plays only when a new view is
            // borrowed.
            if (_view != null) {
                return;
            }
            _view = _cardPool.GetObjectFromPool();
            _view.name = name;
            // Passing false keeps the prefab's local transform values under the new parent;
            // RunAppearAnimation then overrides position, scale and rotation.
            _view.mainTrans.SetParent(_viewParent, false);
            _view.OnApplyEvent += OnCardSelected;
            _view.OnApplyFailedEvent += OnApplyFailed;
            RunAppearAnimation();
        }

        private void OnCardSelected(BattleAbilityCardView view) {
            CleanupViewCallbacks();
            // The selected view leaves the slot before listeners run, so they receive it as their
            // own.
            _view = null;
            OnSelectEvent.Fire(view);
        }

        private void OnApplyFailed(EDisableReason disableReason) {
            OnApplyFailedEvent.Fire(disableReason);
        }

        private void CleanupViewCallbacks() {
            _view.OnApplyFailedEvent -= OnApplyFailed;
            _view.OnApplyEvent -= OnCardSelected;
        }

        private void RunAppearAnimation() {
            var t = _view.mainTrans;
            // The view starts at the world position, local scale and rotation of the start
            // transform. AnimateToDefPos then runs with the configured time and ease.
            t.position = _startAppearPos.position;
            t.localScale = _startAppearPos.localScale;
            t.localRotation = _startAppearPos.localRotation;
            t.AnimateToDefPos(_settings.appearAnimTime, _settings.appearEase);
        }
    }
}
