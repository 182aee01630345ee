/*
 * Plays one apply animation at a time for a chosen card. The card flies to the apply target and
 * shows its apply effect. After historyDelay on the Timer, the view is pooled and OnApplyComplete
 * reports it. ResetAll cancels the pending delay and pools the current card without raising the
 * event.
 */
using System;
using CasualPoker.Audio;
using DG.Tweening;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle.Abilities {
    public class BAApplyAnimation : IApplyAnimation {

        public event Action<BattleAbilityCardView> OnApplyComplete;

        private readonly BAAnimationSettings _settings;
        private readonly Transform _applyTarget;
        private readonly BACardPool _cardPool;

        private BattleAbilityCardView _currentView;

        public BAApplyAnimation(BAAnimationSettings s, Transform ap, BACardPool cp) {
            _settings = s;
            _applyTarget = ap;
            _cardPool = cp;
        }

        public void ResetAll() {
            Singleton<Timer>.instance.Remove(OnApplyDelayComplete);
            if(_currentView != null) {
                FinishCurrentApplyAnimation(false);
            }
        }

        public void OnCardApplied(BattleAbilityCardView cardView) {
            // A card that arrives while one is still running cancels the first, and the first
            // never gets its completion event.
            if (_currentView != null) {
                Debug.LogError("[BAApplyAnimation] Has animation in progress!");
                ResetAll();
            }
            _currentView = cardView;
            CPAudioController.PlayEvent(EEventTag.BattleAbilityApply);
            BAAnimHelper.StartAnimation(_currentView, _applyTarget, _settings.applyAnimTime, _settings.applyEase, OnApplyAnimationComplete, 0);
        }

        private void OnApplyAnimationComplete() {
            if (_currentView != null) {
                _currentView.ActivateApplyEffect();
                Singleton<Timer>.instance.AddDelayCall(OnApplyDelayComplete, _settings.historyDelay);
            } else {
                Debug.LogError("[BAApplyAnimation] null _currentView");
            }
        }

        private void OnApplyDelayComplete() {
            FinishCurrentApplyAnimation(true);
        }

        protected void CallApplyComplete(BattleAbilityCardView v) {
            OnApplyComplete?.Invoke(v);
        }

        /// <summary>
        /// _currentView is cleared first, so a listener can start the next apply at once. The view
        /// is pooled before the event, so listeners get a view that is already back in the pool.
        /// </summary>
        private void FinishCurrentApplyAnimation(bool callEvent) {
            var v = _currentView;
            _currentView = null;
            BAAnimHelper.ReturnViewToThePool(v, _cardPool);
            if (callEvent) {
                CallApplyComplete(v);
            }
        }
    }
}
