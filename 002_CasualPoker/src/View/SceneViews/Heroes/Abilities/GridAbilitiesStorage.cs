/*
 * Storage grid listing a hero's abilities that are visible and not in the hand, sorted and packed
 * into consecutive slots. SetData stores the user, rebuilds the grid and fills it;
 * OnFinishSwapCard repeats this with the stored data so cards moved to or from the hand appear in
 * the right place. Each created card also forwards its use request as OnStartSwapCard after
 * scrolling to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CasualPoker.Model;
using CasualPoker.Model.Ability;
using CasualPoker.View.SceneViews.Heroes.Cards;

namespace CasualPoker.View.SceneViews.Heroes.Abilities
{
    public class GridAbilitiesStorage : GridAbilitiesContainer, IAbilityStorageView
    {
        public event Action<AbilityData, bool> OnStartSwapCard;

        private User _user;

        public UnityEngine.GameObject innerGO => gameObject;
        
        public void SetData(HeroCardData heroCardData, User user)
        {
            _user = user;
            SetData(heroCardData);
            Fill();
        }

        public void OnFinishSwapCard()
        {
            // _data is read before the rebuild clears it, so the same hero data is refilled.
            SetData(_data, _user);
        }
        
        protected override int GetNeedSlotsCount()
        {
            // Rounds up to full rows and always leaves at least one spare slot. For 7 abilities
            // and 4 per line: 7 / 4 = 1, plus 1 gives 2 rows, so 8 slots; for 8 abilities: 8 / 4 =
            // 2, plus 1 gives 3 rows, so 12 slots.
            return (_data.hero.allAbilities.Count / _grid.maxPerLine + 1) * _grid.maxPerLine; 
        }
        
        protected override void OnCardCreated(AbilityCard cardView)
        {
            base.OnCardCreated(cardView);
            cardView.OnUseRequested += OnUseRequestedCard;
        }

        private void OnUseRequestedCard(AbilityCard card, bool wasCalledByLongTap)
        {
            ScrollToCard(card.data.id);
            OnStartSwapCard.Fire(card.data, wasCalledByLongTap);
        }
        
        private void Fill()
        {
            var cards = GetCardsData();
            var i = 0;
            foreach (var card in cards)
            {
                // Hidden abilities and those already in the hand take no slot.
                if (!card.isVisible || _data.userData.IsInHand(card.id))
                {
                    continue;
                }

                var slotParent = _slots[i];
                if (slotParent.childCount > 0)
                {
                    UnityEngine.Debug.LogErrorFormat("[AbilitiesTreeView] slotParent is not empty: {0}", card.id);
                }
                ActivateCard(card, slotParent);
                // The index advances only for placed cards, so shown cards fill slots without
                // gaps.
                i++;
            }
        }

        private List<AbilityData> GetCardsData()
        {
            var cardsData = _data.hero.allAbilities.Values.ToList();
            cardsData.Sort(DefaultComparison);
            return cardsData;
        }

        private int DefaultComparison(AbilityData a, AbilityData b)
        {
            // Opened abilities sort first: b is compared with a, so opened a against unopened b
            // gives -1. Ties then sort by rarity and finally by use price, both ascending.
            var cmp = _data.userData.IsOpened(b.id).CompareTo(_data.userData.IsOpened(a.id));
            if (cmp != 0)
            {
                return cmp;
            }

            cmp = a.rarity.CompareTo(b.rarity);
            if (cmp != 0)
            {
                return cmp;
            }

            return a.usePrice.value.CompareTo(b.usePrice.value);
        }
    }
}
