/*
 * Displays one player's pre-deal panel: a name label and a ready or waiting indicator, whose state
 * also tints the background sprite; GetApplyTarget hands out a serialized transform for other
 * views to use.
 */
#region Using Statements
using UnityEngine;
#endregion

namespace CasualPoker.View.SceneViews.Battle.Beforedeal
{
    public class BDPlayerView : MonoBehaviour
    {
        [SerializeField]
        protected UILabel _nameLabel;
        [SerializeField]
        protected GameObject _readyView;
        [SerializeField]
        protected Color _readyColor;
        [SerializeField]
        protected GameObject _waitingView;
        [SerializeField]
        protected Color _waitingColor;
        [SerializeField]
        protected Transform _applyTarget;
        [SerializeField]
        protected UISprite _back;


        public Transform GetApplyTarget()
        {
            return _applyTarget;
        }


        public void SetName(string value)
        {
            _nameLabel.text = value;
        }


        /// <summary>
        /// The two views always take opposite states. For example, false hides the ready view,
        /// shows the waiting view and paints the back sprite with the waiting color.
        /// </summary>
        public void UpdateReady(bool value)
        {
            _readyView.SetActive(value);
            _waitingView.SetActive(!value);
            _back.color = value ? _readyColor : _waitingColor;
        }
    }
}
