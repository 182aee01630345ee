/*
 * Updates the blinds display and detects a change by comparing the label's current text with the
 * formatted new values. A view that already has values animates to the new blinds and plays a
 * sound. A view without values is initialised directly. Either way the blinds are set before the
 * command finishes.
 */
using System;
using CasualPoker.Audio;
using CasualPoker.Logic.Controllers.Localization;
using CasualPoker.View.SceneViews.Battle;

namespace CasualPoker.View.Command.UiCommands {

	public class UpdateBlindsCommand : BattleUiCommand {
		readonly int _smallBlind;
		readonly int _bigBlind;

		public UpdateBlindsCommand(BattleSceneLogic battleSceneLogic, int smallBlind, int bigBlind) : base(battleSceneLogic) {
			_smallBlind = smallBlind;
			_bigBlind = bigBlind;
		}

		protected override void InternalExecute() {
			if (CheckBlindsAreChanged()) {
				if (_battleSceneLogic.blindsChangeView.hasValue) {
					_battleSceneLogic.blindsChangeView.OnAnimationComplete += AnimationCompleteHandler;
					_battleSceneLogic.blindsChangeView.ShowNewBlinds(_smallBlind, _bigBlind);
					CPAudioController.PlayEvent(EEventTag.BattleBlindsRaise);
				} else {
					_battleSceneLogic.blindsChangeView.Init(_smallBlind, _bigBlind);
					// The handler is called directly because there is no animation to wait for on
					// the first display.
					AnimationCompleteHandler();
				}
			} else {
				// The blinds are unchanged, so they are only re-initialised and no raise sound
				// plays.
				_battleSceneLogic.blinds.Init();
				OnFinish();
			}
		}

		protected override void Clear() {
			_battleSceneLogic.blindsChangeView.OnAnimationComplete -= AnimationCompleteHandler;
		}

		public void AnimationCompleteHandler() {
			_battleSceneLogic.blinds.SetBlinds(_smallBlind, _bigBlind);
			OnFinish();
		}

		/// <summary>
		/// Change detection works on text. For example, blinds of 10/20 count as unchanged if the
		/// label already shows the string that GetProgressString builds for 10 and 20.
		/// </summary>
		bool CheckBlindsAreChanged() {
			string blindsText = LocalizationHelper.GetProgressString(_smallBlind, _bigBlind);
			return !_battleSceneLogic.blinds.blindsLabel.text.Equals(blindsText);
		}
	}
}
