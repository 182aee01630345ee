/*
 * Adds a grid of slot transforms to the card container: on every SetData it shows exactly as many
 * slots as the subclass asks for, hides the rest and creates any missing ones, so cards can then
 * be parented to _slots by index.
 */
using System.Collections.Generic;
using UnityEngine;
using Utils.Ngui;


namespace CasualPoker.View.SceneViews.Heroes.Abilities
{
    public abstract class GridAbilitiesContainer : BaseAbilitiesContainer
    {
        [SerializeField] protected UIGrid _grid;

        protected List<Transform> _slots;

        public override void Init(System.Action<Transform> scrollTo)
        {
            base.Init(scrollTo);
            _slots = new List<Transform>();
        }
        
        public override void SetData(Model.Ability.HeroCardData heroCardData)
        {
            base.SetData(heroCardData);
            CheckSlotsCount();
        }

        private void CheckSlotsCount()
        {
            // Slots beyond the needed count are hidden, not destroyed, so they can be reused by a
            // later hero with more abilities.
            var needSlotsCount = GetNeedSlotsCount();
            for (var i = 0; i < _slots.Count; i++)
            {
                _slots[i].gameObject.SetActive(i < needSlotsCount);
            }

            var slotsLeft = needSlotsCount - _slots.Count;
            if (slotsLeft > 0)
            {
                // Only the shortfall is created, with the grid, slot prefab and slot list handed
                // to the helper.
                NGUIUtilsALNOMEXDependent.AddChildren(_grid, _slotPrefab, _slots, slotsLeft);
            }
        }

        protected abstract int GetNeedSlotsCount();
    }
}
