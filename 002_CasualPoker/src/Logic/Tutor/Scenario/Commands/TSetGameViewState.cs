/*
 * Tutor scenario command that parses a "state" name from its data into a TutorGameView.EState,
 * sets the tutor context's mock game view to that state, and finishes at once.
 */
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Logic.Tutor.Mock;
using TinyJSON;

namespace CasualPoker.Logic.Tutor.Scenario.Commands {

public class TSetGameViewState : TCommand {
	//data
	TutorGameView.EState _state;


	public TSetGameViewState (TutorContext context, ProxyObject data) : base (context, data) {
	}

	protected override void Parse (ProxyObject data) {
		base.Parse (data);
		_state = data["state"].AsEnum<TutorGameView.EState>();
	}

	protected override void StartInternal () {
		_context.mockGameView.SetState(_state);
		Finish();
	}

	protected override void ClearAll () {
	}
}

}
