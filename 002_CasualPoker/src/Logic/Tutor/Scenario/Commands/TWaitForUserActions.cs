/*
 * Tutor wait step for the battle scene that finishes once the user action controller starts
 * executing a command, optionally showing a waiting-for-opponent message meanwhile. FinishThis is
 * the single exit, so the message is hidden exactly when it was shown.
 */
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Logic.Tutor;
using CasualPoker.Logic.Tutor.View;
using CasualPoker.View.Command;
using CasualPoker.View.SceneViews.Battle;
using TinyJSON;
using UnityEngine;

namespace CasualPoker.Logic.Tutor.Scenario.Commands {

public class TWaitForUserActions : TCommand {
	const string WAIT_LOC_KEY = "ET_WAITING_FOR_OPPONENT_ANSWER";
	//data
	BattleSceneLogic _sceneLogic;
	bool _dontShowWaitHint; 

	public TWaitForUserActions (TutorContext context, ProxyObject data) : base (context, data) {
	}

	protected override void Parse (ProxyObject data) {
		base.Parse (data);
		_dontShowWaitHint = data.GetValueSave<bool>("dontShowWaitHint");
	}

	protected override void StartInternal () {
		if (!_dontShowWaitHint) {
			TVShowData showData = new TVShowData();
			showData.messages = new[] {WAIT_LOC_KEY};
			_context.view.ShowStep(showData);
		}

		_sceneLogic = TCommandsUtils.GetBattleSceneLogic();
		// Already executing counts as done, so it finishes at once and never subscribes.
		if (_sceneLogic.userActionController.isExecuting) {
			FinishThis();
		} else {
			_sceneLogic.userActionController.OnStartExecuting += OnStartExecuting;
		}
	}

	protected override void ClearAll () {
		if (_sceneLogic != null) {
			_sceneLogic.userActionController.OnStartExecuting -= OnStartExecuting;
			_sceneLogic = null;
		}
	}

	void OnStartExecuting (BaseCommand bc) {
		FinishThis();
	}

	void FinishThis () {
		// Mirrors the check in StartInternal; hiding is skipped when the flag kept the message
		// from being shown.
		if (!_dontShowWaitHint) {
			_context.view.HideStep();
		}
		Finish();
	}
}

}
