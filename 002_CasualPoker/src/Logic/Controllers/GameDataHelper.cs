/*
 * Extension methods on IGameDataController that find ability data for a card resource, and leagues
 * by id, including the current user's league through a leagues or user controller.
 */
using CasualPoker.Logic.Controllers.Leagues;
using CasualPoker.Logic.Controllers.UserLogic;
using CasualPoker.Model.Ability;
using CasualPoker.Model.Res;
using CasualPoker.Model.Leagues;

namespace CasualPoker.Logic.Controllers {
    public static class GameDataHelper {
        public static AbilityData GetAbilityData(this IGameDataController gd, CardResource cr) {
            return gd.GetAbilityData(cr.heroId, cr.abilityId);
        }
        
        /// <summary>
        /// Linear search over leagues; returns the first league with a matching id, or null.
        /// </summary>
        public static League GetLeague(this IGameDataController gd, int id) {
            foreach (var league in gd.leagues) {
                if (league.id == id) {
                    return league;
                }
            }
            return null;
        }

        public static League GetCurrentUserLeague(this IGameDataController gd, ILeaguesController lc) {
            return gd.GetLeague(lc.leagueUserInfo.league);
        }

        public static int GetHeroExpBonus(this IGameDataController gd, UserController uc) {
            // Expects the user's league id to be present in leagues, since GetCurrentUserLeague
            // returns null otherwise.
            return gd.GetCurrentUserLeague(uc.leagues).heroDailyExp;
        }
    }
}
