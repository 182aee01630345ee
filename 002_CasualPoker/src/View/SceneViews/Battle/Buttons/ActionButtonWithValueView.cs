/*
 * Extends the action button with a second label for an integer amount. That label is shown only
 * when the data is a ValueButtonData, and clicks then go to its int callback.
 */
#region Using Statements
using UnityEngine;
using UnityEngine.Serialization;
#endregion

namespace CasualPoker.View.SceneViews.Battle.Buttons
{
    public class ActionButtonWithValueView : ActionButtonView
    {
        [SerializeField, FormerlySerializedAs("valueLabel")]
        protected UILabel _valueLabel;

        private ValueButtonData _valueData;


        public override void SetData(ButtonData butData)
        {
            base.SetData(butData);

            // Any other ButtonData, NULL included, gives null here and hides the value label.
            _valueData = (butData as ValueButtonData);
            _valueLabel.cachedGameObject.SetActive(_valueData != null);

            if (_valueData != null)
            {
                _valueLabel.text = _valueData.value.ToString();
            }
        }


        /// <summary>
        /// Value data has a null plain callback, so the click passes the shown amount to
        /// intCallback, without the base path's tap sound.
        /// </summary>
        protected override void HandleClick()
        {
            if (_valueData != null)
            {
                buttonIsEnabled = false;
                _valueData.intCallback(_valueData.value);
                return;
            }

            base.HandleClick();
        }
    }
}
