/*
 * Moves applied ability cards through a fixed pipeline: an optional zoom, a flight to the apply
 * target, a wait stage, and a flight to the history target, after which the card is pooled. Each
 * stage has its own FIFO queue. Tween callbacks carry no card, so each completion dequeues the
 * oldest card of its stage; this relies on a stage's animations finishing in start order. In
 * before-deal mode, cards fly to per-side targets and stay in the wait queue until
 * DisableBeforeDeal releases them.
 */
using System;
using System.Collections.Generic;
using CasualPoker.Audio;
using DG.Tweening;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle.Abilities {

    public class BAAnimationManager : MonoBehaviour, IApplyAnimation {

        public event Action<BattleAbilityCardView> OnMoveToHistoryComplete;
        public event Action<BattleAbilityCardView> OnApplyComplete;

        [SerializeField]
        protected Transform _historyTarget;

        [SerializeField]
        protected Transform _applyTarget;

        [SerializeField]
        protected Transform _zoomTarget;

        [SerializeField]
        protected AudioCustomSettings _audioSettings;


        private BAAnimationSettings _settings;
        private BACardPool _cardPool;
        private Queue<BattleAbilityCardView> _historyQueue;
        private Queue<BattleAbilityCardView> _zoomQueue;
        private Queue<BattleAbilityCardView> _appliedQueue;
        private Queue<BattleAbilityCardView> _waitQueue;
        private bool _isBeforeDeal;
        private Transform _opponentBeforeDealTarget;
        private Transform _userBeforeDealTarget;

        /// <summary>
        /// True only when all four stages are empty, including cards held back before the deal.
        /// </summary>
        public bool isNoActiveAnimations
        {
            get { return appliedQueueIsEmpty && historyQueueIsEmpty && waitQueueIsEmpty && zoomQueueIsEmpty; }
        }
        
        public bool isBeforeDeal
        {
            get { return _isBeforeDeal; }
        }

        private bool appliedQueueIsEmpty
        {
            get { return _appliedQueue.Count == 0; }
        }
        
        private bool historyQueueIsEmpty
        {
            get { return _historyQueue.Count == 0; }
        }
        
        private bool waitQueueIsEmpty
        {
            get { return _waitQueue.Count == 0; }
        }
        
        private bool zoomQueueIsEmpty
        {
            get { return _zoomQueue.Count == 0; }
        }

        public void Init(BACardPool cardPool, BAAnimationSettings settings, Transform userTarget, Transform opponentTarget) {
            _cardPool = cardPool;
            _settings = settings;
            _historyQueue = new Queue<BattleAbilityCardView>();
            _appliedQueue = new Queue<BattleAbilityCardView>();
            _zoomQueue = new Queue<BattleAbilityCardView>();
            _waitQueue = new Queue<BattleAbilityCardView>();
            _opponentBeforeDealTarget = opponentTarget;
            _userBeforeDealTarget = userTarget;
        }

        /// <summary>
        /// Pools every queued card after killing its tweens. It then leaves before-deal mode
        /// without releasing anything, since the wait queue is already empty.
        /// </summary>
        public void ResetAll() {
            ResetQueue(_historyQueue);
            ResetQueue(_appliedQueue);
            ResetQueue(_zoomQueue);
            ResetQueue(_waitQueue);
            _isBeforeDeal = false;
        }

        public void EnableBeforeDeal()
        {
            _isBeforeDeal = true;
        }
        
        /// <summary>
        /// Acts only on a real switch from on to off; every card held in the wait queue then starts
        /// its history flight.
        /// </summary>
        public void DisableBeforeDeal()
        {
            if (_isBeforeDeal)
            {
                _isBeforeDeal = false;
                AnimateWaitAbilities();
            }
        }

        /// <summary>
        /// Manual applies get a zoom step before the normal apply path; callers of OnCardApplied
        /// skip it.
        /// </summary>
        public void CardManualApply(BattleAbilityCardView cardView)
        {
            _zoomQueue.Enqueue(cardView);
            BAAnimHelper.StartAnimation(cardView, _zoomTarget, _settings.zoomAnimTime, _settings.zoomEase, OnZoomAnimComplete, 0);
        }

        private void OnZoomAnimComplete()
        {
            var view = _zoomQueue.Dequeue();
            OnCardApplied(view);
        }
        
        public void OnCardApplied(BattleAbilityCardView cardView) {
            var applyAudioTag = EEventTag.BattleAbilityApply;
            if(!cardView.extendedAbilityData.isUser) {
                applyAudioTag = EEventTag.BattleAbilityApplyRival;
            }
            CPAudioController.PlayEventDelayed(applyAudioTag, _audioSettings.cardApplyDelay);
            _appliedQueue.Enqueue(cardView);
            BAAnimHelper.StartAnimation(cardView, GetApplyTarget(cardView), _settings.applyAnimTime, _settings.applyEase, OnApplyAnimationComplete, 0);
        }

        /// <summary>
        /// The target is chosen when the apply flight starts, so toggling before-deal later does
        /// not redirect a card already in flight.
        /// </summary>
        private Transform GetApplyTarget(BattleAbilityCardView cardView)
        {
            if (_isBeforeDeal)
            {
                return cardView.extendedAbilityData.isUser ? _userBeforeDealTarget : _opponentBeforeDealTarget;
            }
            return _applyTarget;
        }

        private void AnimateWaitAbilities()
        {
            // Empties the whole wait queue in one go; every card gets the same historyDelay, so
            // they all start together.
            while (_waitQueue.Count > 0)
            {
                var cardView = _waitQueue.Dequeue();
                cardView.OnMoveToTheHistory();
                _historyQueue.Enqueue(cardView);
                BAAnimHelper.StartAnimation(cardView, _historyTarget, _settings.historyAnimTime, _settings.historyEase, OnHistoryAnimationComplete, _settings.historyDelay);
            }
        }
        
        /// <summary>
        /// Outside before-deal mode the card leaves the wait queue at once, so OnApplyComplete
        /// fires after its history flight has started.
        /// </summary>
        private void OnApplyAnimationComplete() {
            var cardView = _appliedQueue.Dequeue();
            cardView.ActivateApplyEffect();
            _waitQueue.Enqueue(cardView);
            if (!_isBeforeDeal) 
            {
                AnimateWaitAbilities();
            }
            OnApplyComplete?.Invoke(cardView);
        }

        /// <summary>
        /// OnMoveToHistoryComplete listeners get the view before it goes back to the pool.
        /// </summary>
        private void OnHistoryAnimationComplete() 
        {
            BattleAbilityCardView view = _historyQueue.Dequeue();
            view.BeforeReturnToThePool();
            OnMoveToHistoryComplete?.Invoke(view);
            _cardPool.ReturnToThePool(view);
        }

        private void ResetQueue(Queue<BattleAbilityCardView> q) {
            foreach (var view in q) {
                BAAnimHelper.ReturnViewToThePool(view, _cardPool);
            }
            q.Clear();
        }
    }

}
