/*
 * Captures what the user may do this turn, built from the battle controller. It holds the
 * available actions keyed by type plus flags derived from both players' bets and the user's
 * specials. UserPokerActionsView reads it to choose the three buttons.
 */
#region Using Statements
using CasualPoker.Logic.Controllers;
using CasualPoker.Model.Battle.Actions;
using CasualPoker.Model.Battle.Specials;
using System.Collections.Generic;
#endregion

namespace CasualPoker.View.SceneViews.Battle.Buttons
{
    /// <summary>
    /// Данные для показа кнопок игроку
    /// </summary>
    public class ActionsViewData
    {
        public readonly bool hasBets;
        public readonly int? amountToCall;
        public readonly bool isDoubleRaise;
        public readonly Dictionary<PlayerAction.EActionType, PlayerAction> actions;

        private readonly bool _isCheckFrozenAbility;


        public ActionsViewData(bool hasBets, int? amountToCall, PlayerAction[] actionsArr,
                               bool isDoubleRaise, bool isCheckFrozenAbility)
        {
            this.hasBets = hasBets;
            this.amountToCall = amountToCall;
            this.isDoubleRaise = isDoubleRaise;
            _isCheckFrozenAbility = isCheckFrozenAbility;

            actions = new Dictionary<PlayerAction.EActionType, PlayerAction>();

            // Dictionary.Add throws on a repeated key, so the array may hold at most one action of
            // each type.
            foreach (PlayerAction a in actionsArr)
            {
                actions.Add(a.actionType, a);
            }
        }


        public static ActionsViewData CreateFromState(IBattleController bc)
        {
            // True as soon as either player has put in a bet; the right button uses it to label
            // raise as RAISE instead of BET.
            bool hasBets = bc.user.bet > 0 || bc.rival.bet > 0;
            bool isDoubleRaise = IsUserHasSpecials(bc, EPlayerSpecial.RaiseDouble);
            // Example: rival bet 40, user bet 10, so 30 is to call. Equal bets, or a smaller rival
            // bet, give null.
            int? toCall = bc.rival.bet > bc.user.bet ? bc.rival.bet - bc.user.bet : (int?)null;

            bool isCheckFrozenAbility = IsUserHasSpecials(bc, EPlayerSpecial.CallAndCheckDisable);
            var result = new ActionsViewData(hasBets, toCall, bc.availablePlayerActions,
                                             isDoubleRaise, isCheckFrozenAbility);
            return result;
        }


        private static bool IsUserHasSpecials(IBattleController bc, EPlayerSpecial eps)
        {
            // Null or empty gives false; only entries whose playerId matches the user are
            // searched, and the first matching special returns true.
            PlayerSpecials[] allPS = bc.playerSpecials;

            if (allPS == null || allPS.Length == 0)
            {
                return false;
            }

            foreach (PlayerSpecials ps in allPS)
            {
                if (ps.playerId != bc.user.id)
                {
                    continue;
                }

                foreach (PlayerSpecial pSpecial in ps.specials)
                {
                    if (pSpecial.special == eps)
                    {
                        return true;
                    }
                }
            }

            return false;
        }


        /// <summary>
        /// Example: with the check-freezing special and neither Call nor Check available,
        /// isCheckFrozen and isHasCheckOrCall are both true. The special alone counts as a check or
        /// call for the right-button all-in rule.
        /// </summary>
        public bool isCheckFrozen { get { return _isCheckFrozenAbility && !isHasRealCheckOrCall; } }
        public bool isHasAllIn { get { return actions.ContainsKey(PlayerAction.EActionType.AllIn); } }
        public bool isHasCheckOrCall { get { return _isCheckFrozenAbility || isHasRealCheckOrCall; } }
        private bool isHasRealCheckOrCall
        {
            get
            {
                if (actions.ContainsKey(PlayerAction.EActionType.Call)) return true;
                if (actions.ContainsKey(PlayerAction.EActionType.Check)) return true;
                return false;
            }
        }
    }
}
