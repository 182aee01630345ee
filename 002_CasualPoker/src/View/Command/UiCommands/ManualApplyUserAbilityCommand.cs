/*
 * Applies one of the user's ability cards by id and waits until that card's animation has moved it
 * into history. A slot that cannot be found, or a slot that returns no view, ends the command
 * early. Otherwise the handler is subscribed before the animation starts, and Clear removes the
 * subscription.
 */
using CasualPoker.View.SceneViews.Battle.Abilities;
using UnityEngine;

namespace CasualPoker.View.Command.UiCommands {
	public class ManualApplyUserAbilityCommand : BaseUiCommand {

		readonly string              _abilityId;
		readonly BAAnimationContext  _abilitiesContext;

		/// <summary>
		/// The view returned by ManualApply. The completion handler compares against it, so only
		/// this card's move ends the command.
		/// </summary>
		BattleAbilityCardView _view;

		public ManualApplyUserAbilityCommand(string abilityId, BAAnimationContext abilitiesContext) {
			_abilityId        = abilityId;
			_abilitiesContext = abilitiesContext;
		}

		protected override void InternalExecute() {
			BAHandSlot slot = _abilitiesContext.playerAbilities.FindAbility(_abilityId);

			if(slot == null) {
				Debug.LogError($"[ManualApplyUserAbilityCommand] can't find slot: {_abilityId}");
				OnFinish();
				return;
			}
			
			_view = slot.ManualApply();
			
			if(_view == null) {
				OnFinish();
				return;
			}
			
			// The handler is attached before CardManualApply starts, so the completion is heard
			// even if the manager raises it during that call.
			_abilitiesContext.animManager.OnMoveToHistoryComplete += OnMoveToHistoryComplete;
			_abilitiesContext.animManager.CardManualApply(_view);
		}

		/// <summary>
		/// The event fires for every card that reaches history, so views other than ours are
		/// ignored.
		/// </summary>
		void OnMoveToHistoryComplete(BattleAbilityCardView view) {
			if(_view == view)
				OnFinish();
		}

		protected override void Clear() {
			_view = null;
			_abilitiesContext.animManager.OnMoveToHistoryComplete -= OnMoveToHistoryComplete;
		}
	}
}
