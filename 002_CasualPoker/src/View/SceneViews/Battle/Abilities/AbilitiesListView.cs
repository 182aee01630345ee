/*
 * Base for a fixed row of three ability slots that keeps each ability in the slot already showing
 * it when new data arrives. Init creates the slots under the grid and subscribes to their select
 * and apply-failure events. Subclasses decide what a selection does through OnAbilitySelect, while
 * a failure is shown as a localized message. SetData reuses slots by ability id, fills new
 * abilities into free slots and resets the rest.
 */
using System.Collections.Generic;
using CasualPoker.Logic.Controllers.Localization;
using CasualPoker.Model.Battle.Ability;
using Utils.Ngui;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle.Abilities
{
    public abstract class AbilitiesListView : MonoBehaviour
    {
        /// <summary>
        /// Number of slots Init creates; SetData shows at most this many abilities.
        /// </summary>
        private const int ABILITIES_CARDS_COUNT = 3;

        [SerializeField]
        protected UIGrid _abilityGrid;
        [SerializeField]
        protected Transform _appearParent;
        [SerializeField]
        protected BAHandSlot _slotPrefab;

        protected BAAnimationContext _context;

        private List<BAHandSlot> _abilityCards;
        private AbilityApplicationMessageView _messageView;
        /// <summary>
        /// Ability id to slot, as the slots were before the current SetData call.
        /// </summary>
        private Dictionary<string, BAHandSlot> _savedState;
        /// <summary>
        /// Slots not yet given data during SetData; whatever remains at the end is reset.
        /// </summary>
        private List<BAHandSlot> _unusedCards;

        protected abstract void OnAbilitySelect(BattleAbilityCardView ability);

        public virtual void Init(BAAnimationContext context, AbilityApplicationMessageView messageView)
        {
            _context = context;
            _messageView = messageView;
            _abilityCards = _abilityGrid.AddChildren(_slotPrefab, ABILITIES_CARDS_COUNT);
            for (var i = 0; i < _abilityCards.Count; i++)
            {
                var abilityCard = _abilityCards[i];
                // Slots are named by index: "0", "1", "2".
                abilityCard.name = i.ToString();
                abilityCard.Init(_context.cardPool, _context.animSettings, _appearParent);
                abilityCard.OnSelectEvent += OnAbilitySelect;
                abilityCard.OnApplyFailedEvent += OnAbilityApplyFailed;
            }
            _savedState = new Dictionary<string, BAHandSlot>();
            _unusedCards = new List<BAHandSlot>();
        }

        public virtual void ResetView()
        {
            for (var i = 0; i < _abilityCards.Count; i++)
            {
                _abilityCards[i].ResetState();
            }
        }

        /// <summary>
        /// Three passes: keep matches, fill gaps, reset leftovers. Example: slots hold A, B and C,
        /// and data is [C, D]. C stays in its slot, D takes the first free slot (A's), and B's slot
        /// is reset. Abilities beyond the free slots are dropped.
        /// </summary>
        public void SetData(BattleAbility[] data)
        {
            _unusedCards.Clear();
            _unusedCards.AddRange(_abilityCards);
            _savedState.Clear();
            foreach (var slot in _abilityCards)
            {
                // Slots without an id are skipped; two slots sharing an id would make
                // Dictionary.Add throw.
                if (slot.data.abilityId != null)
                {
                    _savedState.Add(slot.data.abilityId, slot);
                }
            }
            // Matches are claimed for all abilities first, so a new ability cannot take a slot
            // that a kept ability still owns.
            for (var i = 0; i < data.Length; i++)
            {
                var slot = TryFindSlotInSavedState(data[i]);
                if (slot != null)
                {
                    var result = _unusedCards.Remove(slot);
                    slot.SetData(data[i]);
                }
            }
            for (var i = 0; i < data.Length; i++)
            {
                if (_unusedCards.Count == 0)
                {
                    break;
                }
                var slot = TryFindSlotInSavedState(data[i]);
                if (slot == null)
                {
                    slot = _unusedCards[0];
                    _unusedCards.RemoveAt(0);
                    slot.SetData(data[i]);
                }
            }
            for (var i = 0; i < _unusedCards.Count; i++)
            {
                _unusedCards[i].ResetState();
            }
        }

        public BAHandSlot FindAbility(string abilityId)
        {
            for (var i = 0; i < _abilityCards.Count; i++)
            {
                if (_abilityCards[i].data.abilityId == abilityId)
                {
                    return _abilityCards[i];
                }
            }
            return null;
        }

        private void OnAbilityApplyFailed(EDisableReason reason)
        {
            _messageView.ShowMessage(LocalizationHelper.GetAbilityDisableReason(reason));
        }

        /// <summary>
        /// Null or data-less entries never match a saved slot, so the second pass of SetData gives
        /// them a free slot like a new ability.
        /// </summary>
        private BAHandSlot TryFindSlotInSavedState(BattleAbility ba)
        {
            if (ba == null || !ba.isHasData)
            {
                return null;
            }
            _savedState.TryGetValue(ba.ability.id, out var slot);
            return slot;
        }
    }
}
