/*
 * Moves the bank and bets views toward a new bank value. Each path attaches OnFinish, or a delayed
 * follow-up step, to a bets controller event before starting the animation. If the bets are
 * unequal, a delayed step returns the difference to the player who put in more. Clear removes
 * every handler and the pending timer, whichever path ran.
 */
using System;
using CasualPoker.View.SceneViews.Battle;
using UnityEngine;

namespace CasualPoker.View.Command.UiCommands {
	public class UpdateBankCommand : BattleUiCommand {
		readonly Action _enableAllInCallback;
		readonly bool   _moveBetsToBank;
		readonly int    _bankValue;

		/// <summary>
		/// Signed difference, user bet minus opponent bet. Its sign picks who gets chips back, and
		/// its absolute value is the amount.
		/// </summary>
		int _betsDifference;

		public UpdateBankCommand(BattleSceneLogic battleSceneLogic, int bankValue, bool moveBetsToBank,
								 Action enableAllInCallback) : base(battleSceneLogic) {
			_enableAllInCallback = enableAllInCallback;
			_moveBetsToBank = moveBetsToBank;
			_bankValue      = bankValue;
		}

		protected override void InternalExecute() {
			// If the bank already shows this value, there is nothing to animate and the command
			// finishes at once.
			if(_bankValue == _battleSceneLogic.betsController.bankValue) {
				OnFinish();
				return;
			}

			// With a zero bank (or any value not above zero), all-in mode is turned off and the
			// bank value is only set. Bets are not moved.
			if(_bankValue > 0) {
				bool havePlayersBets = _battleSceneLogic.betsController.usersBetValue > 0 || _battleSceneLogic.betsController.opponentsBetValue > 0;
				
				// Bets are moved into the bank only when at least one player has a bet and the
				// caller asked for the move. Otherwise the bank value is set directly.
				if(havePlayersBets && _moveBetsToBank) {
					// Equal bets need no refund, so the bank animation completing ends the
					// command.
					if(_battleSceneLogic.betsController.usersBetValue == _battleSceneLogic.betsController.opponentsBetValue) {
						_betsDifference = 0;
						_battleSceneLogic.betsController.OnBetsToBankAnimationComplete += OnFinish;
					}
					else {
						// Unequal bets fire the all-in callback. Example: user 50, opponent 30
						// gives a difference of 20, so 20 will go back to the user later.
						_enableAllInCallback.Fire();
						_betsDifference = _battleSceneLogic.betsController.usersBetValue - _battleSceneLogic.betsController.opponentsBetValue;
						_battleSceneLogic.betsController.OnBetsToBankAnimationComplete += SetPauseBeforeMoveDiffToPlayer;
					}

					_battleSceneLogic.betsController.MoveBetsToBank(_bankValue);
				}
				else {
					_battleSceneLogic.betsController.OnBankUpdateComplete += OnFinish;
					_battleSceneLogic.betsController.SetBankValue(_bankValue);
				}
			} else {
				_battleSceneLogic.betsController.SetAllInMode(false);
				_battleSceneLogic.betsController.OnBankUpdateComplete += OnFinish;
				_battleSceneLogic.betsController.SetBankValue(_bankValue);
			}

		}

		protected override void Clear() {
			_battleSceneLogic.betsController.OnBetsToBankAnimationComplete -= SetPauseBeforeMoveDiffToPlayer;
			_battleSceneLogic.betsController.OnBetsToBankAnimationComplete -= OnFinish;
			_battleSceneLogic.betsController.OnBankUpdateComplete      -= OnFinish;
			_battleSceneLogic.betsController.OnDifferenceReturned      -= OnFinish;
			Timer.instance.Remove(MoveDifferenceToPlayer);
		}

		/// <summary>
		/// Waits one second after the bets reach the bank before starting the refund.
		/// </summary>
		void SetPauseBeforeMoveDiffToPlayer() {
			Timer.instance.AddDelayCall(MoveDifferenceToPlayer, 1f);
		}

		/// <summary>
		/// Example: a difference of -20 means the opponent bet more. Twenty chips go to the rival
		/// side, and the rival's money label rises by 20. A positive value does the same for the
		/// user.
		/// </summary>
		void MoveDifferenceToPlayer() {
			var moveDifferenceToPlayer = _betsDifference > 0;

			// OnFinish is attached here, so in the unequal case the command ends only after the
			// difference has been returned.
			_battleSceneLogic.betsController.OnDifferenceReturned += OnFinish;
			_battleSceneLogic.betsController.MoveChipFromBankToPlayer(Mathf.Abs(_betsDifference), moveDifferenceToPlayer);

			if(moveDifferenceToPlayer)
				_battleSceneLogic.userInfo.money.SetValue(_battleSceneLogic.userInfo.money.currentValue + Mathf.Abs(_betsDifference));
			else
				_battleSceneLogic.rivalInfo.money.SetValue(_battleSceneLogic.rivalInfo.money.currentValue + Mathf.Abs(_betsDifference));
		}
	}
}
