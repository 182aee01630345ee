/*
 * Shows two pre-deal player panels, one for the user and one for the opponent, each cloned from
 * one shared prefab under its own parent transform. Init must run first, because Show,
 * UpdateReadyPlayer and both apply-target properties all go through the panels it creates. Show
 * sets the names and puts both panels into the waiting state; UpdateReadyPlayer then sets each
 * panel's ready state on its own.
 */
#region Using Statements
using UnityEngine;
using UnityEngine.Serialization;
#endregion

namespace CasualPoker.View.SceneViews.Battle.Beforedeal
{
    public class BDMainView : MonoBehaviour
    {
        [SerializeField]
        protected BDPlayerView _playerViewPrefab;
        [SerializeField]
        protected Transform _opponentParent;
        [SerializeField]
        protected Transform _userParent;


        /// <summary>
        /// Both properties read through the panels made in Init, so reading them before Init fails
        /// on a null reference.
        /// </summary>
        public Transform userApplyTarget { get { return _user.GetApplyTarget(); } }
        public Transform opponentApplyTarget { get { return _opponent.GetApplyTarget(); } }

        private BDPlayerView _opponent;
        private BDPlayerView _user;

        public BDMainView()
        {
        }


        public void Init()
        {
            _opponent = GameObjectUtils.AddChildSimple<BDPlayerView>(_opponentParent, _playerViewPrefab, true, false);
            _user = GameObjectUtils.AddChildSimple<BDPlayerView>(_userParent, _playerViewPrefab, true, false);
        }


        public void Show(string userName, string opponentName)
        {
            _user.SetName(userName);
            _user.UpdateReady(false);

            _opponent.SetName(opponentName);
            _opponent.UpdateReady(false);
        }


        public void UpdateReadyPlayer(bool isUserReady, bool isOpponentReady)
        {
            _user.UpdateReady(isUserReady);
            _opponent.UpdateReady(isOpponentReady);
        }
    }
}
