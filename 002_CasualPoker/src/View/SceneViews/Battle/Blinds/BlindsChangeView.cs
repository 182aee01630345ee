/*
 * Plays an animated announcement of new blind values. ShowNewBlinds writes the text, activates the
 * object and fires the animator trigger; OnAnimationCompleteHandler raises OnAnimationComplete and
 * then deactivates the object again.
 */
#region Using Statements
using CasualPoker.Logic.Controllers.Localization;
using System;
using UnityEngine;
#endregion

namespace CasualPoker.View.SceneViews.Battle.Blinds
{
    public class BlindsChangeView : MonoBehaviour
    {
        private const string SHOW_BLINDS_TRIGGER = "NewBlindsShow";

        [SerializeField]
        protected Animator _animator;
        [SerializeField]
        protected UILabel _blindsValue;


        /// <summary>
        /// True once the label holds text that StringUtils treats as neither empty nor zero, for
        /// example after Init or ShowNewBlinds has written a value.
        /// </summary>
        public bool hasValue { get { return !StringUtils.IsEmptyOrZero(_blindsValue.text); } }
        public event Action OnAnimationComplete;

        public void Init(int smallBlind, int bigBlind)
        {
            // Only writes the text; the object's active state is left as it is.
            _blindsValue.text = LocalizationHelper.GetProgressString(smallBlind, bigBlind);
        }


        public void Reset()
        {
            gameObject.SetActive(false);
        }


        public void ShowNewBlinds(int smallBlind, int bigBlind)
        {
            _blindsValue.text = LocalizationHelper.GetProgressString(smallBlind, bigBlind);
            gameObject.SetActive(true);
            _animator.SetTrigger(SHOW_BLINDS_TRIGGER);
        }


        public void OnAnimationCompleteHandler()
        {
            // Listeners are notified before the object is turned off.
            OnAnimationComplete.Fire();
            gameObject.SetActive(false);
        }
    }
}
