/*
 * Shows one rival ability and waits for the rival abilities controller to report that the show is
 * complete. Clear removes the handler that InternalExecute attached.
 */
using CasualPoker.Model.Battle.Ability;
using CasualPoker.View.SceneViews.Battle.Abilities;

namespace CasualPoker.View.Command.UiCommands {
	public class ShowRivalAbilityCommand : BaseUiCommand {

		readonly RivalAbilitiesViewController  _rivalAbilities;
		readonly BattleAbility _ability;

		public ShowRivalAbilityCommand(RivalAbilitiesViewController rivalAbilities, BattleAbility ability) {
			_rivalAbilities = rivalAbilities;
			_ability        = ability;
		}

		protected override void InternalExecute() {
			// The subscription comes before ShowAbility so a completion raised synchronously still
			// reaches OnFinish.
			_rivalAbilities.OnShowComplete += OnShowComplete;
			_rivalAbilities.ShowAbility(_ability);
		}

		void OnShowComplete() {
			OnFinish();
		}

		protected override void Clear() {
			_rivalAbilities.OnShowComplete -= OnShowComplete;
			base.Clear();
		}
	}
}
