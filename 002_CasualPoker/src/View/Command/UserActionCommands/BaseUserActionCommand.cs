/*
 * Base for commands that wait on a user's choice in battle, holding the request sender used to
 * report that choice and the scene logic whose views they drive.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.View.SceneViews.Battle;

namespace CasualPoker.View.Command.UserActionCommands {
	public abstract class BaseUserActionCommand : BaseCommand {
		protected readonly RequestSender _requestSender;
		protected readonly BattleSceneLogic _battleSceneLogic;

		protected BaseUserActionCommand(RequestSender reqSender, BattleSceneLogic battleSceneLogic) {
			_requestSender = reqSender;
			_battleSceneLogic = battleSceneLogic;
		}
	}
}
