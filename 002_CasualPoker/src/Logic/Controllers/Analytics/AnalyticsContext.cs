namespace CasualPoker.Logic.Controllers.Analytics
{
    /// <summary>
    /// What analytics reports along with each event: the game version and the player (from the
    /// main controller), and the game's events.
    /// </summary>
    public class AnalyticsContext
    {
        public readonly MainController mainController;
        public readonly string gameVersion;
        public readonly IGameEvents gameEvents;

        public AnalyticsContext(MainController mainController, string gameVersion, IGameEvents gameEvents)
        {
            this.mainController = mainController;
            this.gameVersion = gameVersion;
            this.gameEvents = gameEvents;
        }

        /// <summary>
        /// The player's id; 0 before login.
        /// </summary>
        public int userId
        {
            get
            {
                var userController = mainController.userController;
                if (userController == null || userController.user == null)
                {
                    return 0;
                }

                return userController.user.playerData.id;
            }
        }
    }
}
