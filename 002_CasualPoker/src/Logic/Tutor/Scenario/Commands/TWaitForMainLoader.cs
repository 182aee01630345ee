/*
 * Tutor wait step that finishes when the main loader is done: at once if it is not loading,
 * otherwise on its finish event.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Tutor;
using CasualPoker.View;
using TinyJSON;
using UnityEngine;

namespace CasualPoker.Logic.Tutor.Scenario.Commands {

public class TWaitForMainLoader : TCommand {
	IMainLoader _ml;

	public TWaitForMainLoader (TutorContext context, ProxyObject data) : base (context, data) {}

	protected override void StartInternal () {
		_ml = _context.mainController.gameView.mainLoader;
		if (_ml.inProgress) {
			_ml.OnFinishLoading += OnFinishLoading;
		} else {
			// Clearing the field here keeps ClearAll from removing a handler that was never added.
			_ml = null;
			Finish();
		}
	}

	protected override void ClearAll () {
		if (_ml != null) {
			_ml.OnFinishLoading -= OnFinishLoading;
			_ml = null;
		}
	}

	void OnFinishLoading () {
		Finish();
	}
}

}
