/*
 * League-rating context for the victory screen. It supplies a user id set from outside and the
 * game data passed at construction, never asks for a separate user view, and ignores slot clicks.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.View.Leagues.LeagueRatings;

namespace CasualPoker.View.SceneViews.Battle.Victory.LeagueRating
{
    public class VictoryLRContext : LRContext
    {
        private readonly IGameDataController _gameData;

        private int _userId;
        
        
        public VictoryLRContext(IGameDataController gameData)
        {
            _gameData = gameData;
        }
        
        public override int userId
        {
            get { return _userId; }
        }

        public override IGameDataController gameData
        {
            get { return _gameData; }
        }
        

        public override bool IsNeedToShowUserView(int playerId)
        {
            return false;
        }

        public override void OnClickPlayerSlot(int playerId)
        {
        }
        
        /// <summary>
        /// Until this is called userId returns 0; VictoryLeagueController calls it at the start of
        /// SetLeagueData.
        /// </summary>
        public void SetUserId(int id)
        {
	        _userId = id;
        }
    }
}
