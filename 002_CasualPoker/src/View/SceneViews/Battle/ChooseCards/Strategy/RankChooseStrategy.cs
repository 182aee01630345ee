/*
 * Lets the player pick a card rank with -1 and +1 buttons, then sends it as a rank choice.
 * OnStartShowing must run first: it stores the view and spawns the rank widget, and UpdateView and
 * the click handlers rely on both. FinishShowing destroys that widget. Each step changes _curRank
 * and redraws the widget and the buttons. The Done button sends the current rank together with the
 * confirmation type given at construction.
 */
using CasualPoker.Model.Battle.Ability.Confirmation;
using OutgoingConfirmationParams = CasualPoker.Model.Battle.Ability.Confirmation.OutgoingConfirmationParams;
using static CasualPoker.Model.Battle.Card;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle.ChooseCards.Strategy
{
    public class RankChooseStrategy : BaseConfirmViewStrategy
    {
        #region fields
        private readonly RankView _rankViewPrefab;
        private readonly EConfirmationType _confirmationType;

        private RankView _rankView;
        private EValue _curRank;
        private ChooseCardsView _view;
        #endregion // fields
        #region class members
        public RankChooseStrategy(RankView rankViewPrefab, EConfirmationType ct)
        {
            _rankViewPrefab = rankViewPrefab;
            _confirmationType = ct;
            // Every newly built strategy starts its selection at Eight.
            _curRank = EValue.Eight;
        }
        #endregion // class members
        #region internal interface
        public override void OnStartShowing(ChooseCardsView view)
        {
            _view = view;

            _rankView = _view.transform.AddChildSimple(_rankViewPrefab);
            // The widget is placed at the local position of the bottom simple cards grid, so it
            // takes that grid's spot on screen.
            _rankView.transform.localPosition = _view.grids[ChooseCardsInfo.EScreenPos.bottomSimpleCardsGrid].transform.localPosition;

            UpdateView();
        }
        public override void FinishShowing(ChooseCardsView view)
        {
            // Only the spawned instance is destroyed; the prefab reference stays in place for a
            // later showing.
            Object.Destroy(_rankView.gameObject);
            _rankView = null;
        }
        #endregion // internal interface
        #region menthods
        private void UpdateView()
        {
            _rankView.SetRank(_curRank);

            // The buttons are rebuilt on every change, so the disabling below applies to the set
            // that was just shown.
            _view.actionButtons.ShowTwoSelectionButtonsWithConfirmButton("-1", OnMinusClick, "+1", OnPlusClick, Locale.GetText("ET_DONE"), OnConfirmClick);
            // At Ace the right button is disabled, and at Two the left one, matching the +1 and -1
            // order above, so the ends of the range cannot be stepped past from the screen.
            if (_curRank == EValue.Ace)
            {
                _view.actionButtons.DisableRightButton();
            }
            else if (_curRank == EValue.Two)
            {
                _view.actionButtons.DisableLeftButton();
            }
        }
        private void OnConfirmClick()
        {
            SendConfirmation(new OutgoingConfirmationParams.RankChooseOutParams(_confirmationType, _curRank));
        }
        private void OnPlusClick()
        {
            if (_curRank == EValue.Ace)
            {
                Debug.LogError("[RankChooseSrategy] already 'A'");
            }
            // Steps the enum by its underlying value, so ranks are treated as consecutive numbers.
            _curRank = (_curRank + 1);
            UpdateView();
        }
        private void OnMinusClick()
        {
            if (_curRank == EValue.Two)
            {
                Debug.LogError("[RankChooseSrategy] already '2'");
            }
            _curRank = (_curRank - 1);
            UpdateView();
        }
        #endregion // menthods
    }
}
