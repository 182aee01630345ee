/*
 * Carries the services that the clan chat screens are built with. clanSettings returns null when
 * no game data controller is set.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.Clans;
using CasualPoker.Logic.Controllers.Events;
using CasualPoker.Model;
using CasualPoker.Model.Clans;
using CasualPoker.View.Bonus;

namespace CasualPoker.View.Clans.ClanChat {
	public class ClanChatParams {
		public ICommandDispatcher dispatcher;
		public IClanEvents clanEvents;
		public IClanProfiles clanProfiles;
		public User user;
		public IGameDataController gameData;
		public IEventController eventController;
		public AllEventsManager allEventsManager;

		public ClanSettings clanSettings {
			get {
				if (gameData == null) {
					return null;
				}
				return gameData.settings.clanSettings;
			}
		}

		/// <summary>
		/// True only when the game data controller, the all-events manager and the event controller
		/// are set. The command dispatcher is not part of this check.
		/// </summary>
		public bool isValidForClanCapsule {
			get {
				return gameData != null && allEventsManager != null && eventController != null;
			}
		}
	}
}
