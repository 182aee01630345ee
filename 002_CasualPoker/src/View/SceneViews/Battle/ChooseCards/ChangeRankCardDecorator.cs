/*
 * Tracks a temporary rank change on one chosen card and shows it: a rank label, a card back, and
 * one arrow per step up or down. SetData stores the card and resets the view. IncreaseRank,
 * DecreaseRank and SetRankModification then move currentRank and rankChange by the same amount and
 * redraw. Choosing the decorator shows the label and card back. Deselecting it, or returning its
 * cards, hides them and restores the original rank with zero change.
 */
using CasualPoker.Model.Battle;
using CasualPoker.View.SceneViews.Battle.Cards.Animations;
using JetBrains.Annotations;
using System.Collections.Generic;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle.ChooseCards
{
    /// <summary>
    /// Adds rank editing to the move-up selection behaviour. originalCard is never modified here;
    /// only currentRank and rankChange move.
    /// </summary>
    public class ChangeRankCardDecorator : MoveUpChooseCardDecorator
    {
        public UILabel rankLabel;
        public GameObject cardBackView;

        /// <summary>
        /// Both arrow lists are indexed in step by DisableArrows, so decreaseArrowsList must hold
        /// at least as many entries as increaseArrowsList.
        /// </summary>
        public List<GameObject> increaseArrowsList;
        public List<GameObject> decreaseArrowsList;

        public Card.EValue currentRank
        {
            get;
            [UsedImplicitly]
            private set;
        }

        public Card originalCard
        {
            get;
            [UsedImplicitly]
            private set;
        }

        /// <summary>
        /// Net number of steps applied since the last reset. A positive value means up and a
        /// negative value means down, for example +1 +1 -1 gives 1.
        /// </summary>
        public int rankChange
        {
            get;
            [UsedImplicitly]
            private set;
        }

        public void SetData(Card card)
        {
            originalCard = card;
            currentRank = originalCard.value;
            DisableModificationView();
        }

        public void IncreaseRank()
        {
            // The cast does not limit the result, so callers keep the rank within the defined
            // values.
            currentRank = (Card.EValue)(currentRank + 1);
            ++rankChange;
            UpdateCardRankModificationView();
        }

        public void DecreaseRank()
        {
            currentRank = (Card.EValue)(currentRank - 1);
            --rankChange;
            UpdateCardRankModificationView();
        }

        public void SetRankModification(int rankModification)
        {
            // Applies several steps at once, so SetRankModification(-2) is the same as two
            // DecreaseRank calls.
            currentRank = (Card.EValue)(currentRank + rankModification);
            rankChange += rankModification;
            UpdateCardRankModificationView();
        }

        public override void ReturnCards()
        {
            DisableModificationView();
            base.ReturnCards();
        }

        protected override void SetChoosenStateInternal(bool choosen)
        {
            base.SetChoosenStateInternal(choosen);
            if (choosen)
            {
                EnableModificationView();
            }
            else
            {
                DisableModificationView();
            }
            // Runs after either branch, so every select or deselect starts counting steps from
            // zero.
            rankChange = 0;
        }

        private void UpdateCardRankModificationView()
        {
            rankLabel.text = currentRank.GetDescription();
            DisableArrows();
            // For example, rankChange 2 activates increase arrows 0 and 1, and rankChange -3
            // activates decrease arrows 0 to 2. At 0 the else loop runs zero times. The absolute
            // value must not exceed the matching list's length.
            if (rankChange > 0)
            {
                for (var i = 0; i < rankChange; ++i)
                {
                    increaseArrowsList[i].SetActive(true);
                }
            }
            else
            {
                for (var i = 0; i < Mathf.Abs(rankChange); ++i)
                {
                    decreaseArrowsList[i].SetActive(true);
                }
            }
        }

        private void EnableModificationView()
        {
            rankLabel.gameObject.SetActive(true);
            UpdateCardRankModificationView();
            cardBackView.SetActive(true);
        }

        private void DisableModificationView()
        {
            rankLabel.gameObject.SetActive(false);
            cardBackView.SetActive(false);
            ResetState();
        }

        private void ResetState()
        {
            // ShowCards in the base class calls SetChoosenStateInternal(false), so this can run
            // before SetData has set originalCard. A null card falls back to the enum's zero
            // value.
            currentRank = (Card.EValue)(originalCard == null ? 0 : (int)originalCard.value);
            rankChange = 0;
            DisableArrows();
        }

        private void DisableArrows()
        {
            for (var i = 0; i < increaseArrowsList.Count; ++i)
            {
                increaseArrowsList[i].SetActive(false);
                decreaseArrowsList[i].SetActive(false);
            }
        }
    }
}
