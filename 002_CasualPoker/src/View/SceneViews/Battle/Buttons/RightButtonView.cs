/*
 * Adds a boosted state to the value button, shown by the Charged or Default animator trigger.
 */
#region Using Statements
using UnityEngine;
#endregion

namespace CasualPoker.View.SceneViews.Battle.Buttons
{
    public class RightButtonView : ActionButtonWithValueView
    {
        public const string CHARGED = "Charged";

        private const string DEFAULT = "Default";

        private bool _isBoosted;

        public void SetIsBoosted(bool value)
        {
            if (value == _isBoosted)
            {
                return;
            }

            _isBoosted = value;

            // Queued like any trigger, so it is dropped while the button is inactive or a hide is
            // queued.
            AddTriggerToTheQueue(GetStateTrigger());
        }


        public override void SetData(ButtonData butData)
        {
            base.SetData(butData);

            // After a fresh show the show trigger is current, so the state trigger waits in the
            // queue and plays once the show animation completes.
            if (!butData.isNull)
            {
                AddTriggerToTheQueue(GetStateTrigger());
            }
        }


        private string GetStateTrigger()
        {
            return _isBoosted ? CHARGED : DEFAULT;
        }
    }
}
