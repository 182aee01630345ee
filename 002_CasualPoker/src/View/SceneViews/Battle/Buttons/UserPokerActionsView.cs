/*
 * Turns an ActionsViewData into three poker buttons and turns their clicks into events.
 * UpdateButtons picks left, center and right ButtonData by a fixed priority and passes them to
 * UserActionButtons with the freeze and boost flags. Each click clears the ability message, hides
 * all buttons and fires the matching event. Init must run first, since the click path uses the
 * message view it receives.
 */
#region Using Statements
using CasualPoker.Model.Battle.Actions;
using CasualPoker.View.SceneViews.Battle.Abilities;
using System;
using UnityEngine;
using UnityEngine.Serialization;
#endregion

namespace CasualPoker.View.SceneViews.Battle.Buttons
{
    public class UserPokerActionsView : MonoBehaviour
    {
        /// <summary>
        /// Fixed English labels; only the finish-turn label is looked up through Locale.
        /// </summary>
        private const string BET_LABEL = "BET";
        private const string CALL_LABEL = "CALL";
        private const string FOLD_LABEL = "FOLD";
        private const string CHECK_LABEL = "CHECK";
        private const string RAISE_LABEL = "RAISE";
        private const string ALL_IN_LABEL = "ALL IN";

        public event Action<int> OnAllIn;
        public event Action<int> OnCall;
        public event Action OnCheck;
        public event Action OnFold;
        public event Action<int> OnRaise;
        public event Action OnFinishTurn;

        [FormerlySerializedAs("actionButtons")]
        [SerializeField]
        protected UserActionButtons _actionButtons;


        private AbilityApplicationMessageView _messageView;


        public void Init(AbilityApplicationMessageView messageView)
        {
            _messageView = messageView;

            _actionButtons.Init();
        }


        public void LockButtonsClicks()
        {
            _actionButtons.LockButtonsClicks();
        }


        public void ResetView()
        {
            DisableButtons();
        }


        public void UpdateButtons(ActionsViewData viewData)
        {
            // No data or no actions hides all the buttons instead.
            if (viewData == null || viewData.actions.Count == 0)
            {
                DisableButtons();
                return;
            }

            ButtonData[] arr = new ButtonData[UserActionButtons.BUTTONS_COUNT];
            arr[0] = GetLeftButton(viewData);
            arr[1] = GetCenterButton(viewData);
            arr[2] = GetRightButton(viewData);

            _actionButtons.ShowPokerActions(arr, viewData.isCheckFrozen, viewData.isDoubleRaise);
        }


        public void DisableButtons()
        {
            _actionButtons.HideAll();
        }


        /// <summary>
        /// The left slot only ever holds Fold.
        /// </summary>
        private ButtonData GetLeftButton(ActionsViewData viewData)
        {
            if (viewData.actions.ContainsKey(PlayerAction.EActionType.Fold))
            {
                return new ButtonData(FOLD_LABEL, CallFold);
            }
            return ButtonData.NULL;
        }


        /// <summary>
        /// Center priority is Check, then FinishTurn, then Call with its amount, then AllIn.
        /// Example: with Call 20 and AllIn available, the center shows CALL 20 and AllIn can only
        /// go right.
        /// </summary>
        private ButtonData GetCenterButton(ActionsViewData viewData)
        {
            if (viewData.actions.ContainsKey(PlayerAction.EActionType.Check))
            {
                return new ButtonData(CHECK_LABEL, CallCheck);
            }

            PlayerAction action;
            if (viewData.actions.TryGetValue(PlayerAction.EActionType.FinishTurn, out action))
            {
                // The action under FinishTurn is cast to FinishTurnAction, and its
                // isRoundCompleting flag picks the locale key.
                var finishAction = action as FinishTurnAction;
                var loc = finishAction.isRoundCompleting ?
                          "ET_ACTION_ROUND_COMPLETE" : "ET_ACTION_OPPONENT_TURN";
                return new ButtonData(Locale.GetText(loc), CallFinishTurn);
            }

            if (viewData.actions.TryGetValue(PlayerAction.EActionType.Call, out action))
            {
                var callAction = action as ValuePlayerAction;
                return new ValueButtonData(CALL_LABEL, callAction.value, CallCall);
            }

            if (viewData.isHasAllIn)
            {
                return CreateAllIn(viewData);
            }

            return ButtonData.NULL;
        }


        /// <summary>
        /// Raise comes first, with its minimum amount, labelled RAISE when any bet is on the table
        /// and BET otherwise. AllIn goes right only when a check or call exists or the
        /// check-freezing special is present.
        /// </summary>
        private ButtonData GetRightButton(ActionsViewData viewData)
        {
            PlayerAction action;
            if (viewData.actions.TryGetValue(PlayerAction.EActionType.Raise, out action))
            {
                var raiseAction = action as RaiseAction;
                return new ValueButtonData(viewData.hasBets ? RAISE_LABEL : BET_LABEL, raiseAction.minValue, CallRaise);
            }

            if (viewData.isHasAllIn && viewData.isHasCheckOrCall)
            {
                return CreateAllIn(viewData);
            }

            return ButtonData.NULL;
        }


        private ButtonData CreateAllIn(ActionsViewData viewData)
        {
            // The indexer throws when there is no AllIn entry, so both callers check isHasAllIn
            // first.
            var allIn = viewData.actions[PlayerAction.EActionType.AllIn] as ValuePlayerAction;
            return new ValueButtonData(ALL_IN_LABEL, allIn.value, CallAllIn);
        }


        private void CallAllIn(int value)
        {
            OnAnyClick();
            OnAllIn.Fire(value);
        }


        private void CallCall(int value)
        {
            OnAnyClick();
            OnCall.Fire(value);
        }


        private void CallCheck()
        {
            OnAnyClick();
            OnCheck.Fire();
        }


        private void CallFold()
        {
            OnAnyClick();
            OnFold.Fire();
        }


        private void CallRaise(int value)
        {
            OnAnyClick();
            OnRaise.Fire(value);
        }


        private void CallFinishTurn()
        {
            OnAnyClick();
            OnFinishTurn.Fire();
        }


        /// <summary>
        /// Runs before every event, so listeners see the message cleared and the buttons already
        /// ordered hidden.
        /// </summary>
        private void OnAnyClick()
        {
            _messageView.Clear();
            DisableButtons();
        }
    }
}
