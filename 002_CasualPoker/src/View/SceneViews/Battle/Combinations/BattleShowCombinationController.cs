/*
 * Shows the combination panel while the player touches a card in their hand. Init must run first.
 * It subscribes to the controller's combination event, builds the panel under _viewParent, and
 * attaches a tap controller to each card in the user hand, remembering which card each one belongs
 * to. Each combination event refreshes the panel with the cards found at the reported positions.
 * Touching a card fades the panel in, and releasing it fades the panel out. OnDestroy unsubscribes
 * from the controller.
 */
using System.Collections.Generic;
using CasualPoker.Logic.Controllers;
using CasualPoker.Model.Battle;
using CasualPoker.Model.Battle.Anim;
using CasualPoker.View.Common;
using CasualPoker.View.SceneViews.Battle.Cards;
using CasualPoker.View.SceneViews.Battle.Cards.Animations;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle.Combinations
{
    public class BattleShowCombinationController : MonoBehaviour
    {
        /// <summary>
        /// Fade duration, in seconds, for showing and hiding the panel.
        /// </summary>
        private const float ANIM_TIME = 0.1f;

        [SerializeField]
        protected HandsController _userHand;
        [SerializeField]
        protected TapShowController _tapControllerPrefab;
        [SerializeField]
        protected ShowCombinationView _combinationViewPrefab;
        [SerializeField]
        protected UIRect _viewParent;
        [SerializeField]
        protected BattleShowCombinationTapHint _tapHint;

        private IBattleController _battleController;

        private CardKeeper _cardKeeper;
        private ShowCombinationView _combinationView;
        private RectAlphaAnimation _alphaAnimation;
        private Dictionary<TapShowController, CardAnimation> _tapCards;

        public void Init(IBattleController bc, int battleCount, CardKeeper ck)
        {
            _battleController = bc;
            _battleController.OnBattleCardsCombination += OnBattleCardsCombination;

            _cardKeeper = ck;

            _combinationView = _viewParent.cachedTransform.AddChildSimple(_combinationViewPrefab);
            _combinationView.Init();

            _alphaAnimation = new RectAlphaAnimation(_viewParent, ANIM_TIME, true);
            _alphaAnimation.ResetAll();

            _tapCards = new Dictionary<TapShowController, CardAnimation>();
            foreach (CardAnimation cardAniamtion in _userHand.allCards)
            {
                TapShowController tsc = cardAniamtion.transform.AddChildSimple(_tapControllerPrefab);
                tsc.OnNeedToShow += OnNeedToShow;
                tsc.OnNeedToHide += OnNeedToHide;

                // The tap controller is the key, so a tap event can be traced back to its card.
                _tapCards.Add(tsc, cardAniamtion);
            }

            _tapHint.Init(battleCount, bc.battleMode);
        }

        private void OnDestroy()
        {
            // The null check covers the case where Init never ran, so there is nothing to
            // unsubscribe.
            if (_battleController != null)
            {
                _battleController.OnBattleCardsCombination -= OnBattleCardsCombination;
                _battleController = null;
            }
        }

        // обработка входящего события - подсчёта комбинации карт
        private void OnBattleCardsCombination(BattleCardsCombinationData data)
        {
            var cardList = new List<Card>();
            

            foreach (CardPosition pos in data.GetAllCardPositions())
            {
                CardAnimation anim = _cardKeeper.FindCard(pos);
                // Positions with no card animation or no card are skipped, so the panel can
                // receive fewer cards than positions.
                if (anim != null && anim.card != null)
                {
                    cardList.Add(anim.card.card);
                }
            }
            _combinationView.UpdateView(data.combination, cardList.ToArray());

            // A HighCard result does not trigger the tap hint.
            if (data.combination != ECombination.HighCard)
            {
                _tapHint.TryShowHint();
            }
        }
        private void OnNeedToShow(TapShowController tappedShowController)
        {
            // A tap on a slot with no card does nothing, and the hint is marked as done only when
            // a real card is tapped.
            if (_tapCards[tappedShowController].card != null)
            {
                _tapHint.OnHintActionCompleted();
                // If the fade is already active, the panel jumps to shown at once instead of
                // starting a new fade.
                if (_alphaAnimation.isActive)
                {
                    _alphaAnimation.ShowInstant();
                }
                else
                {
                    _alphaAnimation.Show();
                }
            }
        }

        private void OnNeedToHide(TapShowController tappedShowController)
        {
            // Hide is called only while the fade is active.
            if (_alphaAnimation.isActive)
            {
                _alphaAnimation.Hide();
            }
        }
    }
}
