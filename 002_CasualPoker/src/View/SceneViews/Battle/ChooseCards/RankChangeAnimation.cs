/*
 * Plays a rank-up or rank-down animation by activating the object and firing the matching Animator
 * trigger.
 */
using JetBrains.Annotations;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle.ChooseCards
{
    public class RankChangeAnimation : MonoBehaviour
    {
        private const string INCREASE_TRIGGER = "IncreaseRank";
        private const string DECREASE_TRIGGER = "DecreaseRank";

        [SerializeField]
        protected Animator _animator;

        public void ShowChange(bool increase)
        {
            gameObject.SetActive(true);

            _animator.SetTrigger(increase ? INCREASE_TRIGGER : DECREASE_TRIGGER);
        }

        [UsedImplicitly]
        private void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
