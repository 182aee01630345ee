/*
 * Tutor wait step that finishes when the currently active window, an ability card window, reports
 * that its card animation is complete.
 */
using NorleTia.WinSystem;
using CasualPoker.Logic.Tutor;
using CasualPoker.View.SceneViews.Heroes.Abilities;
using TinyJSON;
using UnityEngine;

namespace CasualPoker.Logic.Tutor.Scenario.Commands {

public class TWaitForOpenAbilityAnimation : TCommand {
	AbilityCardWindow _openWindow;

	public TWaitForOpenAbilityAnimation (TutorContext context, ProxyObject data) : base (context, data) {
	}

	protected override void StartInternal () {
		// The active window must be an AbilityCardWindow when this starts; for any other window
		// the as-cast gives null.
		_openWindow = Singleton<WinManager>.instance.GetActiveWindow() as AbilityCardWindow;
		_openWindow.OnCardAnimationComplete += OnCardAnimationComplete;
	}

	protected override void ClearAll () {
		if (_openWindow != null) {
			_openWindow.OnCardAnimationComplete -= OnCardAnimationComplete;
			_openWindow = null;
		}
	}

	void OnCardAnimationComplete () {
		Finish();
	}
}

}
