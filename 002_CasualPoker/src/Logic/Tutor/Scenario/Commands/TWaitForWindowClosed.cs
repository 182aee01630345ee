/*
 * Tutor wait step that finishes when no window of the parsed type is open: at once if it is
 * already closed, otherwise after a later close.
 */
using NorleTia.WinSystem;
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Logic.Tutor;
using CasualPoker.View.Windows;
using TinyJSON;
using UnityEngine;

namespace CasualPoker.Logic.Tutor.Scenario.Commands {

public class TWaitForWindowClosed : TCommand {
	//data
	EWindowType _winType;


	public TWaitForWindowClosed (TutorContext context, ProxyObject data) : base (context, data) {
	}

	protected override void Parse (ProxyObject data) {
		base.Parse (data);
		_winType = data["winType"].AsEnum<EWindowType>();
	}

	protected override void StartInternal () {
		Singleton<WinManager>.instance.OnWindowClosed += OnWindowClosed;
		CheckWindows();
	}

	protected override void ClearAll () {
		Singleton<WinManager>.instance.OnWindowClosed -= OnWindowClosed;
	}

	void OnWindowClosed (WindowType wt) {
		// The closed window's type is ignored; every close re-checks the target type, so closing
		// some other window leaves this waiting.
		CheckWindows();
	}

	void CheckWindows () {
		if ( !PokerWinUtils.IsWindowOpened (_winType))
			Finish();
	}
}

}
