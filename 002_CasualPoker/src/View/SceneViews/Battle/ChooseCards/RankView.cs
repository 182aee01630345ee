/*
 * Shows a rank's description text on a label.
 */
using CasualPoker.Model.Battle;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle.ChooseCards
{
    public class RankView : MonoBehaviour
    {
        [SerializeField]
        protected UILabel _rankLabel;

        public void SetRank(Card.EValue rank)
        {
            _rankLabel.text = rank.GetDescription();
        }
    }
}
