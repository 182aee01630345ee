/*
 * Combines the poker-action and ability-action waits for one turn and finishes as soon as either
 * completes. Completing the poker action disables abilities, and completing the ability action
 * locks the action buttons. A timeout is passed to both children.
 */
using System.Collections.Generic;

namespace CasualPoker.View.Command.UserActionCommands {
	public class UserTurnCommand : CompositeCommand, ITimeoutCommand {
		private readonly WaitForPokerActionCommand _pokerCommand;
		private readonly WaitForAbilityActionCommand _abilityCommand;

		public UserTurnCommand(WaitForPokerActionCommand pokerCommand, WaitForAbilityActionCommand abilityCommand)
				: base(new List<BaseCommand>() { pokerCommand, abilityCommand }, true) {
			_pokerCommand = pokerCommand;
			_abilityCommand = abilityCommand;
		}

		protected override void OnCommandComplete(BaseCommand command) {
			if (command == _pokerCommand) {
				_abilityCommand.DisableAbilities();
			} else {
				_pokerCommand.LockButtonsClicks();
			}

			base.OnCommandComplete(command);
		}

		public void HandleTimeout() {
			_pokerCommand.HandleTimeout();
			_abilityCommand.HandleTimeout();
		}
	}
}
