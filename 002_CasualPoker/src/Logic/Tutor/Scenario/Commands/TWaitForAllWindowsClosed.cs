/*
 * Tutor wait step that finishes once no window is active and no open request that isn't blocked is
 * pending. The check is queued through the event dispatcher at start and after every window close,
 * rather than run inline; ClearAll drops both the subscription and any queued check.
 */
using NorleTia;
using NorleTia.WinSystem;
using CasualPoker.Logic.Tutor;
using TinyJSON;
using UnityEngine;

namespace CasualPoker.Logic.Tutor.Scenario.Commands {

public class TWaitForAllWindowsClosed : TCommand {

	public TWaitForAllWindowsClosed (TutorContext context, ProxyObject data) : base (context, data) {}

	protected override void StartInternal () {
		Singleton<WinManager>.instance.OnWindowClosed += OnWindowClosed;
		SingletonBehaviour<EventDispatcher>.instance.AddSingleCall(CheckWindows);
	}

	protected override void ClearAll () {
		Singleton<WinManager>.instance.OnWindowClosed -= OnWindowClosed;
		SingletonBehaviour<EventDispatcher>.instance.RemoveSingleCall(CheckWindows);
	}

	void OnWindowClosed (WindowType wt) {
		SingletonBehaviour<EventDispatcher>.instance.AddSingleCall(CheckWindows);
	}

	void CheckWindows () {
		if ( Singleton<WinManager>.instance.HasAnyNotBlockedOpenRequests() )
			return;
		if ( Singleton<WinManager>.instance.GetActiveWindow() != null )
			return;

		Finish();
	}
}

}
