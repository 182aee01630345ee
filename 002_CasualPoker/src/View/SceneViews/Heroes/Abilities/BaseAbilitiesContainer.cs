/*
 * Base for views that place pooled ability cards into slot transforms and track the shown cards by
 * ability id. Init builds a pool whose create, return and flush events set up new cards and park
 * released ones under an inactive pool transform. SetData clears every shown card before taking
 * new hero data, after which subclasses call ActivateCard to place cards and may call
 * DeactivateCard to release them. Card clicks scroll to the card through the callback given to
 * Init, and requests to open a card's window are raised again as this container's own event.
 */
using System;
using System.Collections.Generic;
using CasualPoker.Model.Ability;
using CasualPoker.View.SceneViews.Heroes.Cards;
using UnityEngine;


namespace CasualPoker.View.SceneViews.Heroes.Abilities
{
    public abstract class BaseAbilitiesContainer : MonoBehaviour
    {
        [SerializeField] protected AbilityCard _cardPrefab;
        [SerializeField] protected Transform _slotPrefab;
        
        [SerializeField] protected Transform _poolTransform;

        public event Action<AbilityCard> OnRequestToOpenWindow;

        protected HeroCardData _data;

        protected SimpleParentPrefabPool<AbilityCard> _pool;

        protected Dictionary<string, AbilityCard> _activeCards;

        /// <summary>
        /// Scroll callback given by the owning window; used for card clicks and ScrollToCard.
        /// </summary>
        private Action<Transform> _scrollTo;
        
        public virtual void Init(Action<Transform> scrollTo)
        {
            _scrollTo = scrollTo;
            _activeCards = new Dictionary<string, AbilityCard>();
            // The pool parent is kept inactive, so cards moved under it are hidden.
            _poolTransform.gameObject.SetActive(false);
            _pool = CreatePool(_cardPrefab);
        }

        public virtual void SetData(HeroCardData heroCardData)
        {
            // ResetAll nulls _data, so the new data must be stored after it.
            ResetAll();
            _data = heroCardData;
        }

        /// <summary>
        /// Refreshes each shown card with the new ability data and opened flag without moving,
        /// adding or removing any card.
        /// </summary>
        public virtual void UpdateData(HeroCardData heroCardData)
        {
            _data = heroCardData;
            foreach (var abilityToCard in _activeCards)
            {
                abilityToCard.Value.SetData(_data.hero.allAbilities[abilityToCard.Key], _data.userData.IsOpened(abilityToCard.Key));
            }
        }

        public AbilityCard GetCard(string abilityId)
        {
            AbilityCard card;
            // Returns null when no card with that id is shown.
            _activeCards.TryGetValue(abilityId, out card);
            return card;
        }
        
        public void ScrollToCard(string abilityId)
        {
            AbilityCard abilityCard;
            if (_activeCards.TryGetValue(abilityId, out abilityCard))
            {
                _scrollTo.Invoke(abilityCard.transform);
            }
            else
            {
                // An id that is not shown is logged as an error and nothing scrolls.
                Debug.LogError("[BaseAbilitiesContainer] can't find ability with id: "+abilityId);
            }
        }

        protected virtual void ResetAll()
        {
            foreach (var pair in _activeCards)
            {
                // Each card's animations are reset before the card goes back to the pool, so a
                // reused card starts unscaled and unrotated.
                pair.Value.ResetAll();
            }
            _activeCards.Clear();
            _pool.Flush();
            _data = null;
        }
        

        /// <summary>
        /// Looks the ability up by id in the current hero's ability set, so SetData must have run
        /// first.
        /// </summary>
        protected AbilityCard ActivateCard(string abilityId, Transform slotParent)
        {
            return ActivateCard(_data.hero.allAbilities[abilityId], slotParent);
        }

        protected AbilityCard ActivateCard(AbilityData cardData, Transform slotParent)
        {
            var card = _pool.GetObject();
            card.SetData(cardData, _data.userData.IsOpened(cardData.id));
            // Passing false keeps the card's local position, rotation and scale relative to the
            // slot instead of its world placement.
            card.transform.SetParent(slotParent, false);
            // Dictionary.Add throws on a duplicate key, so an ability id can be shown only once
            // until it is deactivated or the container is reset.
            _activeCards.Add(cardData.id, card);
            return card;
        }

        protected void DeactivateCard(string abilityId)
        {
            // The indexer throws KeyNotFoundException if the id is not shown.
            var card = _activeCards[abilityId];
            _pool.ReturnObject(card);
            _activeCards.Remove(abilityId);
        }

        /// <summary>
        /// Runs once per newly created pooled card, so card events are subscribed once, not on
        /// every activation.
        /// </summary>
        protected virtual void OnCardCreated(AbilityCard cardView)
        {
            cardView.Init();
            cardView.OnRequestToOpenWindow += RequestToOpenWindowHandler;
            cardView.OnClick += CardViewClickHandler;
        }

        private void CardViewClickHandler(AbilityCard ac)
        {
            _scrollTo.Invoke(ac.transform);
        }

        /// <summary>
        /// Returned and flushed cards both go here and are moved under the inactive pool transform.
        /// </summary>
        protected virtual void OnCardDeactivated(AbilityCard cardView)
        {
            cardView.transform.SetParent(_poolTransform, false);
        }
        
        private void RequestToOpenWindowHandler(AbilityCard ac)
        {
            OnRequestToOpenWindow.Fire(ac);
        }

        private SimpleParentPrefabPool<AbilityCard> CreatePool(AbilityCard prefab)
        {
            SimpleParentPrefabPool<AbilityCard> pool = new SimpleParentPrefabPool<AbilityCard>(_poolTransform, prefab);
            pool.OnFlushObject += OnFlushObject;
            pool.OnCreateObject += OnCardCreated;
            pool.OnReturnObject += OnReturnObject;
            return pool;
        }
        
        private void OnFlushObject(AbilityCard cardView)
        {
            OnCardDeactivated(cardView);
        }
        
        private void OnReturnObject(AbilityCard cardView)
        {
            OnCardDeactivated(cardView);
        }
	}
}
