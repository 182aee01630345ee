/*
 * Queue command that hides the capsule and the single-bonus view and finishes only when the
 * capsule view raises OnHide. Clear then resets the bonus view, deactivates the capsule object and
 * drops the subscription.
 */
using NorleTia.WinSystem;
using CasualPoker.Audio;
using CasualPoker.Model.Res;
using CasualPoker.View.Bonus.Capsules;
using CasualPoker.View.Command;
using UnityEngine;

namespace CasualPoker.View.Capsules.Wnd.CapsuleOpenCommands
{
	public class HideCapsuleCommand : BaseCommand
	{
		private const string HIDE_ABILITY_TRIGGER = "HideAbility";
		private const string HIDE_DEF_TRIGGER = "Hide";

		readonly Animator _windowAnimator;
		readonly SingleBonusView _bonusView;
		readonly CapsuleRewardWindowView _capsuleView;
		readonly bool _isLastBonusAbility;

		public HideCapsuleCommand(SingleBonusView bonusView, Animator windowAnimator, CapsuleRewardWindowView capsuleView, Resource[] bonuses)
		{
			_bonusView = bonusView;
			_windowAnimator = windowAnimator;
			_capsuleView = capsuleView;
			// The final entry in bonuses chooses the trigger: a card as the last bonus selects
			// HideAbility, anything else selects Hide.
			_isLastBonusAbility = bonuses[bonuses.Length - 1].res == EResource.card;
		}

		protected override void InternalExecute()
		{
			_windowAnimator.SetTrigger(_isLastBonusAbility ? HIDE_ABILITY_TRIGGER : HIDE_DEF_TRIGGER); 
			// The handler is attached before Hide is called, so the view's OnHide is caught.
			_capsuleView.OnHide += this.OnHide;
			_capsuleView.Hide();
			_bonusView.HideSingleView();
		}

		protected override void Clear()
		{
			_bonusView.Reset();
			_capsuleView.gameObject.SetActive(false);
			_capsuleView.OnHide -= this.OnHide;
		}

		private void OnHide()
		{
			OnFinish();
		}
	}
}
