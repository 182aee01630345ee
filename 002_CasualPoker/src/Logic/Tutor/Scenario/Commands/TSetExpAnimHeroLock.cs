/*
 * Tutor scenario command that reads a boolean "isLocked" from its JSON data, applies it to the
 * hero experience animation controller, and finishes in the same call without waiting for
 * anything.
 */
using CasualPoker.Logic.Tutor;
using CasualPoker.Logic.Tutor.Scenario.Commands;
using CasualPoker.View.SceneViews.MainMenu.ExpAnimation;
using Logic.Tutor.Scenario.Commands;
using TinyJSON;

namespace Logic.Tutor.Scenario.Commands {

public class TSetExpAnimHeroLock : CasualPoker.Logic.Tutor.Scenario.TCommand {
	//data
	bool _isLocked;

	public TSetExpAnimHeroLock (TutorContext c, ProxyObject data) : base (c, data) {}

	protected override void Parse (ProxyObject data) {
		base.Parse (data);
		_isLocked = data["isLocked"];
	}

	protected override void StartInternal () {
		ExpAnimHeroController ec = TCommandsUtils.GetExpAnimHeroController();
		ec.SetLocked(_isLocked);
		Finish();
	}

	protected override void ClearAll () {
	}
}

}
