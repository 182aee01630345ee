/*
 * Plays the end-of-round popup as coroutines: a full showdown, a win prediction or a centred
 * combination. It also shows a static view of a past round. Every timed show goes through
 * OnBeforeAnimation, which closes any history view, sets the in-progress flag and activates the
 * popup. Each one ends in OnAfterAnimation, which clears the flag, deactivates the popup and fires
 * OnShowComplete. History requests are ignored while a timed show runs. Init must be called first,
 * because it caches the GameObject and builds the Zoomer.
 */
using System;
using System.Collections;
using CasualPoker.Audio;
using CasualPoker.Model.Battle;
using CasualPoker.View.SceneViews.Battle.Cards.Animations;
using CasualPoker.View.SceneViews.Battle.Common;
using DG.Tweening;
using Utils.Ngui;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle.Showdown
{
	public class RoundWinnerPopUp : MonoBehaviour
	{
		/// <summary>
		/// Raised at the end of every timed show; TerminationAnimation does not raise it.
		/// </summary>
		public event Action OnShowComplete;

		[SerializeField]
		protected RoundWinnerAnimationSettings _animSettings;
		[SerializeField]
		protected WhoWinAnimation _whoWinAnimation;
		[SerializeField]
		protected CombinationAnimation _combinationAnimation;
		[SerializeField]
		protected RoundCardsCombinationView _cardCombinationView;
		[SerializeField]
		protected ZoomSettings _zoomSettings;
		[SerializeField]
		protected Transform _historyParent;
		[SerializeField]
		protected Transform _zoomAnimationTrans;

		private Zoomer _zoomer;
		private GameObject _go;
		private CardKeeper _cardKeeper;

		/// <summary>
		/// Set for the whole length of a timed show, so ShowHistory cannot replace the popup
		/// part-way through.
		/// </summary>
		private bool _isShowInProgress;
		/// <summary>
		/// The data ShowHistory is displaying; HideHistory hides only when handed this same
		/// instance.
		/// </summary>
		private RoundWinnerData _currentHistoryData;

		/// <summary>
		/// The popup starts hidden. The Zoomer plays its sound while unzooming rather than while
		/// zooming.
		/// </summary>
		public void Init(CardKeeper cardKeeper)
		{
			_cardKeeper = cardKeeper;
			_go = gameObject;
			_go.SetActive(false);

			_zoomer = new Zoomer(_zoomSettings, _zoomAnimationTrans, _historyParent);
			_zoomer.whenPlayZoomSound = Zoomer.WhenPlayZoomSound.DuringUnzooming;
		}

		/// <summary>
		/// Deactivating the GameObject stops any running coroutine on it, so an interrupted show
		/// never reaches OnAfterAnimation.
		/// </summary>
		public void TerminationAnimation()
		{
			_go.SetActive(false);
			_cardCombinationView.ResetAll();
		}

		public void ShowRoundFinish(RoundWinnerData rwd)
		{
			// OnBeforeAnimation activates the GameObject first, because Unity cannot start a
			// coroutine on an inactive one.
			OnBeforeAnimation();
			StartCoroutine(RunEndRoundAnimation(rwd));
		}

		public void ShowWinPrediction(BasePopupData data)
		{
			OnBeforeAnimation();
			StartCoroutine(RunPredictionAnimation(data));
		}

		public void ShowCombination(ECombination combination)
		{
			OnBeforeAnimation();
			StartCoroutine(RunShowCombinationAnimation(combination));
		}

		/// <summary>
		/// Shows a round's result at once, without timing. For a card win it shows the winner's
		/// combination and the static cards. For a discard it shows the discard label. Otherwise it
		/// shows a round-winner banner.
		/// </summary>
		public void ShowHistory(RoundWinnerData rwd)
		{
			if (_isShowInProgress)
			{
				return;
			}

			_currentHistoryData = rwd;

			_go.SetActive(true);
			_whoWinAnimation.gameObject.SetActive(false);
			_combinationAnimation.gameObject.SetActive(false);

			if (rwd.data.winType == EWinType.Cards)
			{
				_combinationAnimation.gameObject.SetActive(true);
				// Null marks a draw; otherwise the flag tells the label whether the user won.
				_combinationAnimation.ShowInstant(rwd.GetWinnerInfo().combination, rwd.isDraw ? null : (bool?) rwd.isUserWinner);
				_cardCombinationView.ShowStaticCards(rwd);
			}
			else if (rwd.isDiscard)
			{
				_whoWinAnimation.gameObject.SetActive(true);
				_whoWinAnimation.ShowDiscardInstant();
			}
			else
			{
				_combinationAnimation.gameObject.SetActive(true);
				_combinationAnimation.ShowRoundWinnerInstant(rwd.isUserWinner);
			}

			_zoomer.ResetToZoomState();
			_zoomer.StartAnimation(false);
		}

		/// <summary>
		/// A hide for another round's data leaves the current view alone, but the Zoomer is reset
		/// either way. When called with null from OnBeforeAnimation, only that reset runs.
		/// </summary>
		public void HideHistory(RoundWinnerData rwd)
		{
			if (_currentHistoryData != null && _currentHistoryData == rwd)
			{
				_combinationAnimation.HideInstant();
				_cardCombinationView.HideStaticCards();
				_go.SetActive(false);
				_currentHistoryData = null;
			}
			_zoomer.Reset();
		}

		private void OnBeforeAnimation()
		{
			HideHistory(_currentHistoryData);

			_isShowInProgress = true;
			_go.SetActive(true);
		}

		private void OnAfterAnimation()
		{
			_isShowInProgress = false;
			_go.SetActive(false);

			OnShowComplete.Fire();
		}

		/// <summary>
		/// Card-win rounds deal cards and show the loser's combination, then the winner's. After
		/// that every round shows the banner, hides the combination, zooms out and hides the cards.
		/// When each combination wait runs its full time, a card round with flyCardsTime 0.5,
		/// combination time 2, showWinnerTime 1.5 and realAnimTime 0.4 lasts 0.5 + 2 + 2 + 1.5 +
		/// 0.4 = 6.4 seconds.
		/// </summary>
		private IEnumerator RunEndRoundAnimation(RoundWinnerData rwd)
		{
			//init states
			_whoWinAnimation.gameObject.SetActive(false);
			_combinationAnimation.gameObject.SetActive(false);
			_zoomer.Reset();

			//deal cards
			if (rwd.data.winType == EWinType.Cards)
			{
				_cardCombinationView.ShowCards(_cardKeeper, rwd);
				yield return new WaitForSeconds(_animSettings.flyCardsTime);

				_combinationAnimation.gameObject.SetActive(true);
				// The loser goes first, so the winning combination is the last one on screen
				// before the banner.
				ShowCombination(rwd.GetNotWinnerInfo(), !rwd.isUserWinner);
				CPAudioController.PlayEvent(EEventTag.BattleCombination);
				yield return new WaitForSecondsOrClick(_animSettings.GetCombinationTime(rwd.isLastRound), _animSettings.minCombinationTime);
				ShowCombination(rwd.GetWinnerInfo(), rwd.isUserWinner);
				CPAudioController.PlayEvent(rwd.isDraw ? EEventTag.BattleModeDraw : EEventTag.BattleCombinationWinner);
				yield return new WaitForSecondsOrClick(_animSettings.GetCombinationTime(rwd.isLastRound), _animSettings.minCombinationTime);
			}

			//show winner
			_whoWinAnimation.gameObject.SetActive(true);
			if (rwd.isDiscard)
			{
				_whoWinAnimation.ShowDiscard();
			}
			else if (rwd.isDraw)
			{
				_whoWinAnimation.ShowDraw();
			}
			else if (rwd.isUserWinner)
			{
				_whoWinAnimation.ShowUser();
			}
			else
			{
				_whoWinAnimation.ShowOpponent();
			}

			// A draw is checked before the winner flag, so a draw never plays the win or lose
			// sound.
			CPAudioController.PlayEvent(rwd.isDraw ? EEventTag.BattleRowWinDraw : (rwd.isUserWinner ? EEventTag.BattleRowWin : EEventTag.BattleRowLose));

			yield return new WaitForSeconds(_animSettings.showWinnerTime);

			//hide combination 
			if (_combinationAnimation.gameObject.activeSelf)
			{
				_combinationAnimation.Hide();
			}

			//run zoom animation
			_zoomer.StartAnimation(true, Ease.InQuad);

			yield return new WaitForSeconds(_zoomSettings.realAnimTime);

			//hide cards
			if (_cardCombinationView.isActive)
			{
				_cardCombinationView.HideCards();
			}

			OnAfterAnimation();
		}

		/// <summary>
		/// Only the banner with the predicted player's name, then finish; there are no cards and no
		/// zoom.
		/// </summary>
		private IEnumerator RunPredictionAnimation(BasePopupData rwd)
		{
			//init states
			_combinationAnimation.gameObject.SetActive(false);
			_whoWinAnimation.gameObject.SetActive(true);
			//show winner
			if (rwd.isDraw)
			{
				_whoWinAnimation.ShowDraw();
			}
			else if (rwd.isUserWinner)
			{
				_whoWinAnimation.ShowPredictionUser(rwd.userData.name);
			}
			else
			{
				_whoWinAnimation.ShowPredictionOpponent(rwd.rivalData.name);
			}

			CPAudioController.PlayEvent(rwd.isDraw ? EEventTag.BattleRowWinDraw : (rwd.isUserWinner ? EEventTag.BattleRowWin : EEventTag.BattleRowLose));

			yield return new WaitForSeconds(_animSettings.showWinnerTime);
			OnAfterAnimation();
		}

		/// <summary>
		/// The second wait gives the hide animation hideTime to play before OnAfterAnimation
		/// deactivates the popup; with 1.0 and 0.3 the show lasts 1.3 seconds.
		/// </summary>
		private IEnumerator RunShowCombinationAnimation(ECombination combination)
		{
			_whoWinAnimation.gameObject.SetActive(false);
			_combinationAnimation.gameObject.SetActive(true);
			_combinationAnimation.ShowCombinationInTheCenter(combination);
			CPAudioController.PlayEvent(EEventTag.BattleCombination);

			yield return new WaitForSeconds(_animSettings.showCombinationTime);
			_combinationAnimation.Hide();

			yield return new WaitForSeconds(_animSettings.hideTime);
			OnAfterAnimation();
		}

		/// <summary>
		/// Updates the card view and the combination label with the same player flag, so both show
		/// the same side.
		/// </summary>
		private void ShowCombination(FinishRoundCardInfo info, bool isUser)
		{
			_cardCombinationView.ShowCombination(info, isUser);
			_combinationAnimation.Show(info.combination, isUser);
		}
	}
}
