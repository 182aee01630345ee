/*
 * Shows the player's progress along the reward sequence. It animates from the exp last shown,
 * which is kept in PlayerPrefs, up to the user's real exp. OnViewRebuilt sets item states and line
 * fills from the saved exp and then starts the chain. Each tween covers at most one line.
 * OnTweenerComplete saves the reached exp, reveals the item it reached, and calls
 * CheckStartAnimation for the next line. This repeats until the saved exp equals the user exp.
 * ViewExpUpdateEvent reports the exp shown during tweens and on every save.
 */
using System;
using DG.Tweening;
using System.Collections.Generic;
using CasualPoker.Model.RewardSequences;
using CasualPoker.Storage;
using UnityEngine;

namespace CasualPoker.View.SceneViews.MainMenu.RewardSequences
{
	public class SequenceProgressAnimation
	{
		/// <summary>
		/// Seconds for a full line (progress 0 to 1). Shorter spans scale linearly.
		/// </summary>
		private const float ONE_LINE_ANIM_TIME = 0.7f;
		private const float MIN_ANIM_TIME = 0.1f;
		
		public event Action<long> ViewExpUpdateEvent;

		private readonly RewardSequence _rewardSequence;

		private long _userExp;
		private List<SequenceItem> _items;
		private List<SequenceLine> _lines;
		
		public SequenceProgressAnimation(RewardSequence rs)
		{
			_rewardSequence = rs;
		}
		
		public void StopAll()
		{
			DOTween.Kill(this);
		}
		
		public long GetCurExp()
		{
			return GetExpFromSave();
		}
		
		/// <summary>
		/// Both lists must line up index for index with _rewardSequence.items, because item i is
		/// paired with items[i]. Line i joins item i and item i+1.
		/// </summary>
		public void OnViewRebuilt(long userExp, List<SequenceItem> items, List<SequenceLine> lines)
		{
			StopAll();
			_userExp = userExp;
			_items = items;
			_lines = lines;
			
			CheckSavedExpOutOfRange();
			long savedExp = GetExpFromSave();
			
			for (int i = 0; i < items.Count; i++)
			{
				RSItem rsItem = _rewardSequence.items[i];
				SequenceItem item = items[i];
				SequenceData sd = item.data;
				if (sd == null)
				{
					sd = new SequenceData();
				}
				sd.realData = rsItem;
				
				// A ready item stays shown as not_ready until the saved exp reaches its threshold,
				// so the animation can reveal it later.
				if (rsItem.state == RSItem.EState.ready)
				{
					if (savedExp < rsItem.exp)
					{
						sd.viewState = RSItem.EState.not_ready;
					}
					else
					{
						sd.viewState = RSItem.EState.ready;
					}
				}
				else
				{
					sd.viewState = rsItem.state;
				}
				
				item.SetData(sd, sd.viewState);
			}
			
			// There is one line fewer than items, so line i-1 is filled for each i starting at 1.
			for (var i = 1; i < items.Count; i++)
			{
				SetProgressForLine(i - 1, savedExp);
			}
			
			CheckStartAnimation();
		}
		
		public void OnReceiveRewardEvent(SequenceItem item)
		{
			SequenceData sd = item.data;
			sd.viewState = RSItem.EState.received;
			item.SetData(sd, RSItem.EState.ready);
		}

		/// <summary>
		/// Finds the first item above the saved exp. If the user has reached it, the item is
		/// revealed and its exp is saved. Otherwise the user exp is saved, which ends the chain at
		/// the next check.
		/// </summary>
		private void OnTweenerComplete()
		{
			long savedExp = GetExpFromSave();
			int nextIndex = FindFirstItemIndexNotInExp(savedExp);
			
			long nextAnimationExp = _rewardSequence.items[nextIndex].exp;
			if (_userExp >= nextAnimationExp)
			{
				SequenceItem item = _items[nextIndex];
				SequenceData sd = item.data;
				RSItem.EState nextItemOccupyStayState;
				if (item.data.realData.state == RSItem.EState.ready)
				{
					sd.viewState = RSItem.EState.ready;
					nextItemOccupyStayState = RSItem.EState.not_ready;
				}
				else
				{
					sd.viewState = item.data.realData.state;
					nextItemOccupyStayState = sd.viewState;
				}
				
				item.SetData(sd, nextItemOccupyStayState);
				savedExp = nextAnimationExp;
			}
			else
			{
				savedExp = _userExp;
			}

			SaveExp(savedExp);
			SetProgressForLine(nextIndex - 1, savedExp);
			CheckStartAnimation();
		}
		private void CheckStartAnimation()
		{
			long savedExp = GetExpFromSave();
			if (savedExp >= _userExp)
			{
				return;
			}
			// Returns when there is no item above the saved exp (-1), or when the saved exp is
			// still below the first item (0), since no line leads there.
			int index = FindFirstItemIndexNotInExp(savedExp);
			if (index <= 0)
			{
				return;
			}
			
			int lineIndex = index - 1;
			float startProgress = GetProgressForLine(lineIndex, savedExp);
			float finishProgress = GetProgressForLine(lineIndex, _userExp);
			TweenLineProgress(lineIndex, startProgress, finishProgress);
		}
		private void TweenLineProgress(int lineIndex, float startProgress, float finishProgress)
		{
			// Example: progress 0.2 to 0.9 gives 0.7 × 0.7 = 0.49 s. Anything under 0.1 s skips
			// the tween and completes at once, in the same call.
			float percent = finishProgress - startProgress;
			float duration = percent * ONE_LINE_ANIM_TIME;
			if (duration < MIN_ANIM_TIME)
			{
				OnTweenerComplete();
				return;
			}
			
			SequenceLine line = _lines[lineIndex];
			long prevPointExp = _rewardSequence.items[lineIndex].exp;
			long nextPointExp = _rewardSequence.items[lineIndex + 1].exp;
			Tweener t = DOTween.To(
				() => line.progress
				, (float value) =>
				{
					line.progress = value;
					
					// Turns line progress back into exp for the label. For example, 0.5 between
					// 100 and 300 gives 200.
					var exp = (long) Mathf.Lerp(prevPointExp, nextPointExp, value);
					ViewExpUpdateEvent.Fire(exp);
				}
				, finishProgress
				, duration);

			t.SetEase(Ease.InOutQuad);
			// Tagging tweens with this instance lets StopAll kill them with DOTween.Kill(this).
			t.SetId(this);
			t.OnComplete(OnTweenerComplete);
		}
		
		private int FindFirstItemIndexNotInExp(long exp)
		{
			for (int i = 0; i < _rewardSequence.items.Length; i++)
			{
				RSItem item = _rewardSequence.items[i];
				if (item.exp > exp)
				{
					return i;
				}
			}
			return -1;
		}
		
		
		/// <summary>
		/// Brings the saved exp into a usable range. A saved value above the user exp is clamped
		/// down with a warning. A user below the first threshold is saved as is. A saved value
		/// below the first threshold jumps up to it, so the animation starts at the first item.
		/// </summary>
		private void CheckSavedExpOutOfRange()
		{
			long savedExp = GetExpFromSave();
			if (savedExp == _userExp)
			{
				return;
			}
			
			if (_userExp < savedExp)
			{
				Debug.LogWarningFormat("[SequenceProgressAnimation] saved exp value ({0}) is bigger that user exp ({1})"
				                       , savedExp, _userExp);
				SaveExp(_userExp);
				return;
			}
			
			long firstPointExp = _rewardSequence.items[0].exp;
			if (_userExp < firstPointExp)
			{
				SaveExp(_userExp);
				return;
			}

			if (savedExp < firstPointExp)
			{
				SaveExp(firstPointExp);
			}
		}
		private void SetProgressForLine(int lineIndex, long expValue)
		{
			var line = _lines[lineIndex];
			line.progress = GetProgressForLine(lineIndex, expValue);
		}
		/// <summary>
		/// Clamped to 0..1. For example, line items at exp 100 and 300 with expValue 200 give
		/// 100/200 = 0.5.
		/// </summary>
		private float GetProgressForLine(int lineIndex, long expValue)
		{
			var prevPointExp = _rewardSequence.items[lineIndex].exp;
			if (prevPointExp >= expValue)
			{
				return 0f;
			}
			
			var nextPointExp = _rewardSequence.items[lineIndex + 1].exp;
			if (expValue >= nextPointExp)
			{
				return 1f;
			}

			var diff = nextPointExp - prevPointExp; // > 0
			var dt = expValue - prevPointExp; // > 0
			return (float) dt / (float) diff;
		}
		
		private void SaveExp(long value)
		{
			ViewExpUpdateEvent.Fire(value);
			PlayerPrefs.SetString(CookieKeys.REWARD_SEQUENCE_EXP, value.ToString());
		}

		/// <summary>
		/// Stored as a string. If the key is missing it starts from 0.
		/// </summary>
		private static long GetExpFromSave()
		{
			var expSaved = PlayerPrefs.GetString(CookieKeys.REWARD_SEQUENCE_EXP, "0");
			return long.Parse(expSaved);
		}
	}
}
