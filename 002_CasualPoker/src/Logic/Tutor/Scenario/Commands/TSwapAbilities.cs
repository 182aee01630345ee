/*
 * Tutor click step whose click target is the swap-card transform looked up from the main
 * controller; all other click behaviour comes from TCustomClick.
 */
using CasualPoker.Logic.Tutor;
using CasualPoker.View.SceneViews.Battle;
using TinyJSON;
using UnityEngine;

namespace CasualPoker.Logic.Tutor.Scenario.Commands {

public class TSwapAbilities : TCustomClick {

	public TSwapAbilities (TutorContext context, ProxyObject data) : base (context, data) {	
	}

	protected override Transform GetClickTransform () {
		return TCommandsUtils.GetSwapCardTransform (_context.mainController);
    }
}

}
