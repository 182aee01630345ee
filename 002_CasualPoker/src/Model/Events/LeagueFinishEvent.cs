/*
 * Bonus event fixed to the LeagueFinish type. It bundles a result record of place, old and new
 * league ids, list id and a three-way progress value. No purchase hash is passed, so the inherited
 * hash stays null.
 */
using CasualPoker.Model.Res;

namespace CasualPoker.Model.Events
{
  public class LeagueFinishEvent : BonusEvent
  {
    public LeagueData leagueData;

    public LeagueFinishEvent(int id, LeagueData ld, Resource[] bonuses) : base(id, EEventType.LeagueFinish, bonuses)
    {
      leagueData = ld;
    }

    public class LeagueData
    {
      public int place;
      public int leagueId;
      public int newLeagueId;
      public int leagueListId;
      public EProgress progress;

      public LeagueData()
      {
      }

      /// <summary>
      /// Exactly one of these three flags is true for each named progress value. A freshly
      /// constructed LeagueData has progress none, so isSameLeague is true by default.
      /// </summary>
      public bool isUpLeague { get { return progress == EProgress.up; } }
      public bool isDownLeague { get { return progress == EProgress.down; } }
      public bool isSameLeague { get { return progress == EProgress.none; } }

      public enum EProgress
      {
        none,
        down,
        up
      }
    }
  }
}
