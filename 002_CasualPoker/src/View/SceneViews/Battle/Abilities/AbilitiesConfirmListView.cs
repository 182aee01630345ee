/*
 * A hidden-by-default ability list in which picking a card plays a single apply animation and only
 * afterwards reports the chosen ability through ChooseEvent. Init builds the animation once the
 * base slots exist, then hides the list. Show fills the slots and shows the description backdrop;
 * Hide resets everything and deactivates the object.
 */
using System;
using CasualPoker.Model.Battle.Ability;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle.Abilities
{
    public class AbilitiesConfirmListView : AbilitiesListView
    {
        [SerializeField]
        protected Transform _applyTarget;

        public event Action<BattleAbility> ChooseEvent;

        private BAApplyAnimation _applyAnimation;

        public override void Init(BAAnimationContext context, AbilityApplicationMessageView messageView)
        {
            base.Init(context, messageView);
            _applyAnimation = new BAApplyAnimation(context.animSettings, _applyTarget, context.cardPool);
            _applyAnimation.OnApplyComplete += OnApplyComplete;
            Hide();
        }

        public override void ResetView()
        {
            base.ResetView();
            // ResetView can run before Init has created the animation; the backdrop is hidden only
            // once there is an animation to reset.
            if (_applyAnimation != null)
            {
                _applyAnimation.ResetAll();
                _context.descView.back.Hide(this);
            }
        }

        public void Show(BattleAbility[] data)
        {
            gameObject.SetActive(true);
            SetData(data);
            _context.descView.back.Show(this);
        }

        public void Hide()
        {
            ResetView();
            gameObject.SetActive(false);
        }

        protected override void OnAbilitySelect(BattleAbilityCardView view)
        {
            _applyAnimation.OnCardApplied(view);
        }

        private void OnApplyComplete(BattleAbilityCardView view)
        {
            ChooseEvent?.Invoke(view.ability);
        }
    }
}
