/*
 * Tutor wait step that finishes once a window of the parsed type is open, checking at start so an
 * already open window finishes it at once, and again whenever any window opens.
 */
using NorleTia.WinSystem;
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Logic.Tutor;
using CasualPoker.View.Windows;
using TinyJSON;
using UnityEngine;

namespace Logic.Tutor.Scenario.Commands {

public class TWaitForWindowOpened : CasualPoker.Logic.Tutor.Scenario.TCommand {
	//data
	EWindowType _winType;


	public TWaitForWindowOpened (TutorContext context, ProxyObject data) : base (context, data) {
	}

	protected override void Parse (ProxyObject data) {
		base.Parse (data);
		_winType = data["winType"].AsEnum<EWindowType>();
	}

	protected override void StartInternal () {
		Singleton<WinManager>.instance.OnWindowOpened += OnWindowOpened;
		CheckWindows();
	}

	protected override void ClearAll () {
		Singleton<WinManager>.instance.OnWindowOpened -= OnWindowOpened;
	}

	void OnWindowOpened (WindowType wt) {
		// The opened window's type is ignored; each open re-queries whether the target type is
		// open.
		CheckWindows();
	}

	void CheckWindows () {
		if ( PokerWinUtils.IsWindowOpened (_winType))
			Finish();
	}
}

}
