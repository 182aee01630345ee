/*
 * Extends the abilities list view for the player. Besides the current hand, it keeps one extra
 * slot for the upcoming ability and raises OnAbilitySelected when the player picks a card. Init
 * must run before SetData, since Init creates that slot.
 */
using System;
using NorleTia;
using CasualPoker.Model.Battle.Ability;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle.Abilities
{
    public class PlayersAbilitiesViewController : AbilitiesListView
    {
        [SerializeField] protected Transform _nextAbilityParent;

        private BAHandSlot _nextAbility;

        public event Action<BattleAbility> OnAbilitySelected;

        /**
         * I initialize structue at start because I don't want some active abilities to be destroyed after battle
         * */
        public override void Init(BAAnimationContext context, AbilityApplicationMessageView messageView)
        {
            base.Init(context, messageView);

            _nextAbility = GameObjectUtils.AddChildSimple<BAHandSlot>(_nextAbilityParent, _slotPrefab);
            _nextAbility.Init(_context.cardPool, _context.animSettings, _appearParent);
        }
        
        public void SetData(PlayerAbilities availableAbilities)
        {
            SetData(availableAbilities.currentAbilities);
            _nextAbility.SetData(availableAbilities.nextAbilityData);
        }

        protected override void OnAbilitySelect(BattleAbilityCardView ability)
        {
            // The animation manager learns of the applied card before listeners receive its
            // ability.
            _context.animManager.OnCardApplied(ability);
            OnAbilitySelected.Fire(ability.ability);
        }
    }
}
