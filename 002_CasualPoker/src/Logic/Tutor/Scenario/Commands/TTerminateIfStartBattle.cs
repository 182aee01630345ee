/*
 * Tutor command that, in start battle mode, tells the server to finish the battle and closes the
 * battle view; in any other mode it only finishes.
 */
using CasualPoker.Logic.Tutor;
using CasualPoker.Dto.Request;
using CasualPoker.Model;
using CasualPoker.Model.Battle;
using CasualPoker.View;
using TinyJSON;
using UnityEngine;

namespace Logic.Tutor.Scenario.Commands {

// This command terminates battle if the battle is in start battle mode

public class TTerminateIfStartBattle : CasualPoker.Logic.Tutor.Scenario.TCommand {
	public TTerminateIfStartBattle (TutorContext c, ProxyObject data) : base (c, data) {}

	protected override void StartInternal () {
		CasualPoker.Logic.Controllers.MainController mc = _context.mainController;
		if (mc.battleController.battleMode == EBattleMode.Start) {
			// The request carries the current battle id from the parse context as "gameId", and
			// the view is finished right after sending, without waiting for a reply.
			GenericRequestDto req = new GenericRequestDto (CommandType.EServerCommand.GameFinishStartBatle);
			req.SetParam("gameId", mc.parseContext.battleID);
			mc.commandDispatcher.SendCommand(req);

			MainViewController mvc = Singleton<MainViewController>.instance;
			mvc.FinishBattle();
		}
		Finish();
	}

	protected override void ClearAll () {
	}
}

}
