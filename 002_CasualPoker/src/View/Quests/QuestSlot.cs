/*
 * Shows one quest as a list slot and forwards its replace and reward clicks to subscribers through
 * events. SetData fills the description, reward, progress bar and state views from a Quest.
 * Animator triggers drive the reset, reroll and reward animations. RunRewardAnimation and
 * RunReplaceAnimation set isAnimationInProgress, and AnimCall_Complete clears it before raising
 * AnimationComplete. A delay index is passed to the animator and set again when the object is
 * re-enabled.
 */
using UnityEngine;
using System;
using CasualPoker.Logic.Controllers;
using CasualPoker.Model.Res;
using CasualPoker.Model.Quests;
using CasualPoker.View.Common;
using CasualPoker.View.SceneViews.MainMenu;
using CasualPoker.View.SceneViews.MainMenu.ExpAnimation;
using CasualPoker.Model.Bank;

namespace CasualPoker.View.Quests
{
	public class QuestSlot : MonoBehaviour
	{
		private const string RESET_TRIGGER = "reset";
		private const string REPLACE_TRIGGER = "reRoll";
		private const string REWARD_TRIGGER = "earnReward";
		private const string DELAY_INDEX = "latency";

		[SerializeField]
		protected GameObject _allReplaceView;
		
		[SerializeField]
		protected GameObject _canReplaceView;

		[SerializeField]
		protected GameObject _canNotReplaceView;

		[SerializeField]
		protected UILabel _description;

		[SerializeField]
		protected GameObject _completedView;

		[SerializeField]
		protected CommonProgressBar _progressBar;

		[SerializeField]
		protected QuestResourceView _rewardView;

		[SerializeField]
		protected Animator _animator;

		[SerializeField]
		protected QuestCustomButton _customButton;

		private GameObject _go;

		private Quest _data;

		/// <summary>
		/// Kept so OnEnable can pass it to the animator again; OnEnable skips the value 0, the
		/// field's default.
		/// </summary>
		private int _delayIndex;

		public GameObject go
		{
			get
			{
				if(_go == null)
				{
					_go = gameObject;
				}

				return _go;
			}
		}

		public Quest data
		{
			get
			{
				return _data;
			}
		}

		public bool isAnimationInProgress
		{
			get;
			private set;
		}

		public event Action<QuestSlot> ReplaceClick;

		public event Action<QuestSlot> GetRewardClick;

		public event Action<QuestSlot> AnimationComplete;

		public void SetIndex(int value)
		{
			_delayIndex = value;
			_animator.SetInteger(DELAY_INDEX, value);
		}

		public void SetData(IGameDataController dataController, Quest data, bool canBeReplaced)
		{
			// The description, reward and reset trigger are redone only when the slot had no quest
			// or the id changed. An update with the same id refreshes only the button, the views
			// and the progress, so the reset trigger does not fire again.
			var newData = _data == null || _data.id != data.id;

			_data = data;

			if(newData)
			{
				_description.text = data.description;
				UpdateReward(dataController);
				_animator.SetTrigger(RESET_TRIGGER);
			}

			_customButton.UpdateView(_data);
			// Both replace variants are hidden once the quest is completed; canBeReplaced picks
			// which of the two variants shows.
			_allReplaceView.SetActive(!_data.isCompleted);
			_canReplaceView.SetActive(canBeReplaced);
			_canNotReplaceView.SetActive(!canBeReplaced);
			_completedView.SetActive(_data.isCompleted);
			_progressBar.Set(_data.progress, _data.required);
		}

		public void RunRewardAnimation()
		{
			isAnimationInProgress = true;
			_animator.SetTrigger(REWARD_TRIGGER);
		}

		public void RunReplaceAnimation()
		{
			isAnimationInProgress = true;
			_animator.SetTrigger(REPLACE_TRIGGER);
		}

		private void OnEnable()
		{
			// Sets the stored delay index on the animator again after the object is re-enabled.
			if(_delayIndex != 0)
			{
				SetIndex(_delayIndex);
			}
		}

		private void OnDisable()
		{
			// Disabling the slot mid-animation completes the animation at once, so listeners
			// waiting on AnimationComplete are still notified.
			if(isAnimationInProgress)
			{
				AnimCall_Complete();
			}
		}

		public void OnReplaceClick()
		{
			ReplaceClick.Fire(this);
		}

		public void OnGetRewardClick()
		{
			// Only the first bonus is used. For money or exp it sets the start point of the fly
			// animation at the completed view before listeners are told of the click.
			var resource = _data.bonuses[0];

			if(resource.res == EResource.money)
			{
				TopPanelFlyAnim.SetNextAnimStartPoint((resource as MoneyResource).money.type, _completedView.transform);
			}
			else if(resource.res == EResource.exp)
			{
				ExpAnimController.TryRunAnimation(_completedView.transform, (resource as ExpResource).amount);
			}

			GetRewardClick.Fire(this);
		}

		/// <summary>
		/// Clears the in-progress flag before raising AnimationComplete, so handlers already see
		/// the slot as idle.
		/// </summary>
		private void AnimCall_Complete()
		{
			isAnimationInProgress = false;
			AnimationComplete.Fire(this);
		}

		private void UpdateReward(IGameDataController dataController)
		{
			// Any failure while reading or showing the first bonus, such as an empty bonus list,
			// is logged and hides the reward view.
			try
			{
				_rewardView.gameObject.SetActive(true);
				var reward = _data.bonuses[0];
				_rewardView.Show(dataController, reward);
			}
			catch(Exception ex)
			{
				Debug.LogException(ex);
				_rewardView.gameObject.SetActive(false);
			}
		}
	}
}
