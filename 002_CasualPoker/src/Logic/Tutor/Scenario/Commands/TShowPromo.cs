/*
 * Tutor scenario command that asks the main view's scenarios manager to show the bank promo and
 * finishes right away, without waiting for the promo to close.
 */
using CasualPoker.Logic.Tutor;
using CasualPoker.View;
using TinyJSON;
using UnityEngine;

namespace Logic.Tutor.Scenario.Commands {

public class TShowPromo : CasualPoker.Logic.Tutor.Scenario.TCommand {

	public TShowPromo (TutorContext c, ProxyObject data) : base (c, data) {
	}

	protected override void StartInternal () {
		MainViewController w = Singleton<MainViewController>.instance;
		w.scenariosManager.ShowBankPromo();
		Finish();
	}

	protected override void ClearAll () {
	}
}

}
