/*
 * Plays the sound for a poker action and finishes at once, without waiting for the sound.
 */
using CasualPoker.Audio;
using CasualPoker.Model.Battle.Actions;

namespace CasualPoker.View.Command.UiCommands {
	public class PlayPokerActionSoundCommand : BaseUiCommand {
		/// <summary>
		/// Delay in seconds applied only to the Check sound.
		/// </summary>
		const float                           CHECK_DELAY = 0.2f;
		readonly PlayerAction.EActionType _actionType;

		public PlayPokerActionSoundCommand(PlayerAction.EActionType actionType) {
			_actionType = actionType;
		}

		protected override void InternalExecute() {
			// Only AllIn, Check and Fold have sounds here. Any other action type plays nothing but
			// still finishes.
			switch(_actionType) {
				case PlayerAction.EActionType.AllIn:
					CPAudioController.PlayEvent(EEventTag.BattleFcrAllIn);
					break;
				case PlayerAction.EActionType.Check:
					CPAudioController.PlayEventDelayed(EEventTag.BattleFcrCheck, CHECK_DELAY);
					break;
				case PlayerAction.EActionType.Fold:
					CPAudioController.PlayEvent(EEventTag.BattleFcrFold);
					break;
			}
			OnFinish();
		}
	}
}
