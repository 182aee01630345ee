/*
 * Plain holder for a user's current league, list id, time remaining and best-places record.
 */
using Utils;

namespace CasualPoker.Model.Leagues
{
  public class LeagueUserInfo
  {
    public int league;
    public int leagueListId;
    public TimeMark timeToEnd;
    public LeagueBestPlace bestPlaces;

    public LeagueUserInfo()
    {
    }
  }
}
