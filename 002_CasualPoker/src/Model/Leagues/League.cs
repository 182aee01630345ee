/*
 * Describes one league tier: its order, duration, places that move up or down, daily amounts and a
 * reward table. Each entry in the table maps an inclusive range of places to resources. Lookups
 * walk that table in array order. The total experience over all rewarded places is summed once and
 * then cached.
 */
using CasualPoker.Model.Res;

namespace CasualPoker.Model.Leagues
{
  public class League
  {
    public const int PLAYERS_COUNT = 100;

    public int id;
    public EType type;
    public int order;
    public string title;
    public int duration;
    public int placesUp;
    public int placesDown;
    public int heroDailyExp;
    public int capsuleDailySoft;
    public RewardInfo[] reward;

    /// <summary>
    /// Stays null until GetAllExpPrize first runs; after that the cached sum is returned even if
    /// reward is later replaced.
    /// </summary>
    private long? _allExpPrize;

    public League()
    {
    }

    public League(int id, EType type, int order, string title, int duration, int placesUp, int placesDown, int heroDailyExp, int capsuleDailySoft, RewardInfo[] reward)
    {
      this.id = id;
      this.type = type;
      this.order = order;
      this.title = title;
      this.duration = duration;
      this.placesUp = placesUp;
      this.placesDown = placesDown;
      this.heroDailyExp = heroDailyExp;
      this.capsuleDailySoft = capsuleDailySoft;
      this.reward = reward;
    }

    /// <summary>
    /// Sums, over each range holding an experience resource, its amount times the places covered.
    /// For example, ranges 1–1 with 100 and 2–10 with 20 give 100×1 + 20×9 = 280.
    /// </summary>
    public long GetAllExpPrize()
    {
      if (_allExpPrize == null)
      {
        long prize = 0;
        foreach (RewardInfo rewardInfo in reward)
        {
          ExpResource exp = rewardInfo.TryToFindExpRes();
          if (exp == null)
          {
            continue;
          }

          int places = rewardInfo.toPlace - rewardInfo.fromPlace + 1;
          prize += exp.amount * places;
        }
        _allExpPrize = prize;
      }
      return _allExpPrize.Value;
    }

    public RewardInfo GetFirstPlaceReward()
    {
      RewardInfo rew = FindRewardForPlace(1);
      if (rew == null)
      {
        UnityEngine.Debug.LogError("[League] can't find reward for first place: " + id);
      }
      return rew;
    }

    /// <summary>
    /// Returns the first range in array order whose inclusive bounds contain place, so with
    /// overlapping ranges the earlier one wins. Returns null when no range covers the place.
    /// </summary>
    public RewardInfo FindRewardForPlace(int place)
    {
      foreach (RewardInfo r in reward)
      {
        if (r.fromPlace <= place && r.toPlace >= place)
        {
          return r;
        }
      }
      return null;
    }

    public enum EType
    {
      undefined,
      Tutorial,
      Beginner,
      Intermediate,
      Pro,
      Master,
      GOLD_Master
    }

    public class RewardInfo
    {
      public int fromPlace;
      public int toPlace;
      public Resource[] reward;

      public RewardInfo()
      {
      }

      public static RewardInfo CreateWithEmptyReward(int fromPlace, int toPlace)
      {
        return new RewardInfo
        {
          fromPlace = fromPlace,
          toPlace = toPlace,
          reward = Resource.EMPTY_ARR
        };
      }

      /// <summary>
      /// A single-place range with an empty or null reward still reports false.
      /// </summary>
      public bool isOnePlaceReward { get { return fromPlace == toPlace && !isEmpty; } }
      public bool isEmpty { get { return reward == null || reward.Length == 0; } }

      /// <summary>
      /// Returns the first resource tagged exp via an as-cast, which yields null if that entry is
      /// not an ExpResource; any later exp entries are ignored.
      /// </summary>
      public ExpResource TryToFindExpRes()
      {
        foreach (Resource res in reward)
        {
          if (res.res == EResource.exp)
          {
            return res as ExpResource;
          }
        }
        return null;
      }
    }
  }
}
