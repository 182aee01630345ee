/*
 * Checks whether a league list id belongs to the current user; leagueUserInfo must already be set.
 */
using CasualPoker.Model.Ratings;
using CasualPoker.Model.Leagues;

namespace CasualPoker.Logic.Controllers.Leagues {
    public static class LeaguesControllerExtentions {
        public static bool IsCurrentUserLeague(this ILeaguesController lc, int leagueListId) {
            return lc.leagueUserInfo.leagueListId == leagueListId;
        }
    }
}
