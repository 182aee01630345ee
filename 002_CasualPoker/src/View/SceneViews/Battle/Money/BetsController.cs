/*
 * Drives the pot and both players' bet views, moving chips between them with DOTween and Timer
 * delays taken from BetTimingSettings. Each sequence ends by raising its own event. SetBothBets
 * raises OnBetsUpdateComplete, MoveBetsToBank raises OnBetsToBankAnimationComplete, and
 * MoveChipsToWinner ends with OnWinnerAnimationComplete. MoveChipFromBankToPlayer returns a
 * difference, raises OnDifferenceReturned and turns on all-in mode. In all-in mode, SetBankValue
 * leaves the pot unchanged.
 */
using CasualPoker.Audio;
using DG.Tweening;
using System;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle.Money
{
	public class BetsController : MonoBehaviour
	{
		[SerializeField]
		protected BankView bank;

		[SerializeField]
		protected BetView user;

		[SerializeField]
		protected BetView opponent;

		[SerializeField]
		protected BetTimingSettings settings;

		private bool _isAllInMode;

		/// <summary>
		/// Set by MoveBetsToBank and read when its delayed completion runs.
		/// </summary>
		private int? _newBankValue;

		public event Action OnDifferenceReturned;

		public event Action OnBankUpdateComplete;

		public event Action OnBetsUpdateComplete;

		public event Action OnWinnerAnimationComplete;

		public event Action OnBetsToBankAnimationComplete;

		public int bankValue
		{
			get
			{
				return bank.currentValue;
			}
		}

		public int usersBetValue
		{
			get
			{
				return user.currentValue;
			}
		}

		public int opponentsBetValue
		{
			get
			{
				return opponent.currentValue;
			}
		}

		public void Init()
		{
			bank.Init();
		}

		private void OnDestroy()
		{
			ClearTimerSubscriptions();
		}

		public void HideAll()
		{
			bank.ResetView();
			user.ResetView();
			opponent.ResetView();
			ClearTimerSubscriptions();
		}

		/// <summary>
		/// A pause is used only if a bet changed to a positive value. For example, if the user goes
		/// from 0 to 100 with the opponent unchanged, OnBetsUpdateComplete fires after betPause. If
		/// no bet changed or a bet dropped to 0, it fires at once.
		/// </summary>
		public void SetBothBets(int usersBet, int opponentsBet)
		{
			bool flag = false;
			ResetPositions();
			if (user.currentValue != usersBet)
			{
				if (usersBet > 0)
				{
					flag = true;
				}
				user.SetBetValue(usersBet);
			}
			if (opponent.currentValue != opponentsBet)
			{
				if (opponentsBet > 0)
				{
					flag = true;
				}
				opponent.SetBetValue(opponentsBet);
			}
			if (flag)
			{
				// A pending call is removed before being re-added, so the pause counts from this
				// call.
				if (Singleton<Timer>.instance.HasCallback(OnBetsUpdateHandler))
				{
					Singleton<Timer>.instance.Remove(OnBetsUpdateHandler);
					Singleton<Timer>.instance.AddDelayCall(OnBetsUpdateHandler, settings.betPause);
				}
				else
				{
					Singleton<Timer>.instance.AddDelayCall(OnBetsUpdateHandler, settings.betPause);
				}
			}
			else
			{
				OnBetsUpdateHandler();
			}
		}

		/// <summary>
		/// OnBankUpdateComplete fires in both modes, so callers always get the event.
		/// </summary>
		public void SetBankValue(int value)
		{
			if (_isAllInMode)
			{
				this.OnBankUpdateComplete.Fire();
				return;
			}
			bank.SetBankValue(value);
			this.OnBankUpdateComplete.Fire();
		}

		/// <summary>
		/// Labels are hidden at once, and the chip flights start. Completion is scheduled at 70% of
		/// chipsMovementTime, before the tweens end, and it kills them. At the default of 0.7 s,
		/// that is 0.49 s.
		/// </summary>
		public void MoveBetsToBank(int newBankValue)
		{
			user.HideValue();
			opponent.HideValue();
			_newBankValue = newBankValue;
			Singleton<Timer>.instance.AddDelayCall(OnBetsMovedToBank, settings.chipsMovementTime * 0.7f);
			user.betChips.transform.DOMove(bank.betChips.transform.position, settings.chipsMovementTime);
			opponent.betChips.transform.DOMove(bank.betChips.transform.position, settings.chipsMovementTime);
		}

		/// <summary>
		/// isUser means the user won, so the loser's bet flies into the pot first. For example, the
		/// opponent bets 200 into a pot of 500: the pot becomes 700, and after betPause the pot
		/// flies to the winner. With no loser bet, the pot goes straight to the winner.
		/// </summary>
		public void MoveChipsToWinner(bool isUser)
		{
			int num = (!isUser) ? usersBetValue : opponentsBetValue;
			Vector3 pos = bank.betChips.transform.position;
			if (num > 0)
			{
				BetView movingBet = (!isUser) ? user : opponent;
				movingBet.HideLabelOnly();
				movingBet.betChips.transform.DOMove(pos, settings.chipsMovementTime).OnComplete(delegate
				{
					movingBet.betChips.transform.DOKill();
					UpdateSinglePotBankValue(isUser);
					movingBet.ResetView();
				});
			}
			else
			{
				MoveBankToWinner(isUser);
			}
		}

		/// <summary>
		/// Chips start at the pot and fly to the player's stack, with the label hidden during the
		/// flight. On arrival, the value is subtracted from the pot. After betPause × 4 (2 s at the
		/// defaults), all-in mode starts and both bets are hidden.
		/// </summary>
		public void MoveChipFromBankToPlayer(int value, bool isUser)
		{
			BetView view = (!isUser) ? opponent : user;
			view.SetBetValue(value, false, false);
			Vector3 position = view.betChips.transform.position;
			view.betChips.transform.position = bank.betChips.transform.position;
			view.betChips.transform.DOMove(position, settings.chipsMovementTime).OnComplete(delegate
			{
				view.SetBetValue(value);
				view.betChips.transform.DOKill();
				bank.SetBankValue(bank.currentValue - value);
				Singleton<Timer>.instance.AddDelayCall(DifferenceMovedHandler, settings.betPause * 4f);
			});
		}

		public void SetAllInMode(bool enable)
		{
			_isAllInMode = enable;
		}

		private void DifferenceMovedHandler()
		{
			SetAllInMode(true);
			user.HideValueWithChipsAnimation();
			opponent.HideValueWithChipsAnimation();
			this.OnDifferenceReturned.Fire();
		}

		private void OnBetsUpdateHandler()
		{
			this.OnBetsUpdateComplete.Fire();
		}

		private void OnBetsMovedToBank()
		{
			user.betChips.transform.DOKill();
			opponent.betChips.transform.DOKill();
			bank.SetBankValue(_newBankValue.Value);
			ResetPositions();
			user.ResetView();
			opponent.ResetView();
			this.OnBetsToBankAnimationComplete.Fire();
		}

		private void ResetPositions()
		{
			// Returns the chip stacks to their rest positions after DOMove tweens displaced them.
			bank.betChips.transform.SetPos2D(0f, -40f);
			user.betChips.transform.SetPos2D(0f, 0f);
			opponent.betChips.transform.SetPos2D(0f, 0f);
		}

		private void UpdateSinglePotBankValue(bool isUser)
		{
			// Reads the loser's bet before that view is reset. The delayed MoveBankToWinner then
			// sees that bet as 0.
			int value = ((!isUser) ? usersBetValue : opponentsBetValue) + bankValue;
			Singleton<Timer>.instance.AddDelayCall(delegate
			{
				MoveBankToWinner(isUser);
			}, settings.betPause);
			bank.SetBankValue(value);
		}

		private void MoveBankToWinner(bool isUser)
		{
			CoinsContainer betChips = (!isUser) ? opponent.betChips : user.betChips;
			// The total is the pot plus both bets. Continuing the earlier example with a user bet
			// of 200: 700 + 0 + 200 = 900 is shown on the winner's stack.
			int totalMoney = bankValue + opponentsBetValue + usersBetValue;
			bank.HideValue();
			bank.betChips.transform.DOMove(betChips.transform.position, settings.chipsMovementTime).OnComplete(delegate
			{
				OnBankMovedToWinner((!isUser) ? opponent : user, totalMoney);
			});
		}

		/// <summary>
		/// Stops every chip tween and clears the pot, then shows the total on the winner's stack.
		/// After 1 s the stack is hidden, and 0.5 s later OnWinnerAnimationComplete fires.
		/// </summary>
		private void OnBankMovedToWinner(BetView betView, int value)
		{
			opponent.betChips.transform.DOKill();
			user.betChips.transform.DOKill();
			bank.betChips.transform.DOKill();
			bank.ResetView();
			betView.SetBetValue(value);
			Singleton<Timer>.instance.AddDelayCall(delegate
			{
				FinishWinnerAnimation(betView);
			}, 1f);
		}

		private void FinishWinnerAnimation(BetView betView)
		{
			betView.HideValueWithChipsAnimation();
			Singleton<Timer>.instance.AddDelayCall(delegate
			{
				this.OnWinnerAnimationComplete.Fire();
			}, 0.5f);
		}

		/// <summary>
		/// Removes only the pending OnBetsMovedToBank and OnBetsUpdateHandler calls.
		/// </summary>
		private void ClearTimerSubscriptions()
		{
			Singleton<Timer>.instance.Remove(OnBetsMovedToBank);
			Singleton<Timer>.instance.Remove(OnBetsUpdateHandler);
		}
	}
}
