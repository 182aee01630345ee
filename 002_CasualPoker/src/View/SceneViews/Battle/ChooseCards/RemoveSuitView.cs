/*
 * Plays a suit-breaking animation. It sets the colour flag, puts the suit on both sprites, and
 * fires the break trigger.
 */
using CasualPoker.Model.Battle;
using JetBrains.Annotations;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle.ChooseCards
{
    public class RemoveSuitView : MonoBehaviour
    {
        [SerializeField]
        protected Animator _animator;

        [SerializeField]
        protected UISprite _upperSprite;
        [SerializeField]
        protected UISprite _lowerSprite;

        private const string BREAK = "break";
        private const string RESET = "reset";
        private const string IS_RED = "isRed";

        public void ShowAnimation(Card.ESuit suit)
        {
            gameObject.SetActive(true);

            // Only the four suits set the flag. Any other value, such as None, leaves the previous
            // value in place.
            switch (suit)
            {
                case Card.ESuit.Diamonds:
                case Card.ESuit.Hearts:
                    _animator.SetBool(IS_RED, true);
                    break;
                case Card.ESuit.Clubs:
                case Card.ESuit.Spades:
                     _animator.SetBool(IS_RED, false);
                    break;
            }
            _upperSprite.spriteName = ViewConstants.GetSuitSpriteName(suit);
            _lowerSprite.spriteName = ViewConstants.GetSuitSpriteName2(suit);
            _animator.SetTrigger(BREAK);
        }

        [UsedImplicitly]
        private void Hide()
        {
            // Resets the Animator before the object is deactivated, so the next ShowAnimation
            // starts from the initial state.
            _animator.SetTrigger(RESET);
            gameObject.SetActive(false);
        }
    }
}
