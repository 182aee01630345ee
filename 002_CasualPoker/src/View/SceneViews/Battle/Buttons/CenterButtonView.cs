/*
 * Adds a frozen state to the value button. While frozen, show, hide and click use frozen animator
 * triggers, and changing the state queues Freeze or DeFreeze. The Is*Trigger overrides accept both
 * the normal and the frozen names. This lets the base queue logic recognise a show or hide started
 * in either state.
 */
#region Using Statements
using UnityEngine;
#endregion

namespace CasualPoker.View.SceneViews.Battle.Buttons
{
    public class CenterButtonView : ActionButtonWithValueView
    {
        private const string FR_CLICK = "FreezedClick";
        private const string FR_SHOW = "FreezedShow";
        private const string FR_HIDE = "FreezedHide";
        private const string FREEZE = "Freeze";
        private const string DEFREEZE = "DeFreeze";

        [SerializeField]
        protected UIGrid _grid;

        private bool _isFrozen;

        /// <summary>
        /// Does nothing when the state is unchanged, so UserActionButtons can call it on every
        /// refresh without replaying the transition.
        /// </summary>
        public void SetFrozen(bool value)
        {
            if (_isFrozen == value)
            {
                return;
            }

            _isFrozen = value;

            if (_isFrozen)
            {
                // Goes through the queue, so it is dropped while the button is inactive or a hide
                // is queued.
                AddTriggerToTheQueue(FREEZE);
            }
            else
            {
                AddTriggerToTheQueue(DEFREEZE);
            }
        }


        public override void SetData(ButtonData butData)
        {
            base.SetData(butData);

            // Runs after every SetData, because the value label may have been shown or hidden.
            _grid.Reposition();
        }


        protected override string GetClickTrigger()
        {
            if (_isFrozen)
            {
                return FR_CLICK;
            }
            return base.GetClickTrigger();
        }


        protected override string GetShowTrigger()
        {
            if (_isFrozen)
            {
                return FR_SHOW;
            }
            return base.GetShowTrigger();
        }


        protected override bool IsShowTrigger(string trigger)
        {
            return base.IsShowTrigger(trigger) || trigger == FR_SHOW;
        }


        protected override string GetHideTrigger()
        {
            if (_isFrozen)
            {
                return FR_HIDE;
            }
            return base.GetHideTrigger();
        }


        protected override bool IsHideTrigger(string trigger)
        {
            return base.IsHideTrigger(trigger) || trigger == FR_HIDE;
        }
    }
}
