/*
 * Tutor wait step that treats either a new round or a global state update from the battle
 * controller as the battle having started, finishing on whichever arrives first. The controller is
 * stored so ClearAll can detach both handlers.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Tutor;
using CasualPoker.View;
using TinyJSON;
using UnityEngine;

namespace CasualPoker.Logic.Tutor.Scenario.Commands {

public class TWaitForBattleStart : TCommand {
	IBattleController _bc;

	public TWaitForBattleStart (TutorContext context, ProxyObject data) : base (context, data) {}

	protected override void StartInternal () {
		_bc = _context.mainController.battleController;
		_bc.OnNewRound += OnNewRound;
		_bc.OnGlobalStateUpdated += OnGlobalStateUpdated;
	}

	protected override void ClearAll () {
		if (_bc != null) {
			_bc.OnNewRound -= OnNewRound;
			_bc.OnGlobalStateUpdated -= OnGlobalStateUpdated;
			_bc = null;
		}
	}

	void OnNewRound () {
		Finish();
	}

	void OnGlobalStateUpdated () {
		Finish();
	}
}

}
