/*
 * Parses the AllLeagues list into League objects. Each league's rewards are collected in a static
 * scratch list, sorted by fromPlace, and padded with an empty-reward range up to NEED_USER_COUNT,
 * so that a place lookup up to 100 finds a range.
 */
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Model.Leagues;
using static CasualPoker.Model.CommandType;
using System.Collections.Generic;
using TinyJSON;

namespace CasualPoker.Dto.Response.Leagues
{
  public class LeaguesResponseDto : ResponseDto
  {
    /// <summary>
    /// Scratch buffer shared by all parses; ParseLeague clears it first and copies it out with
    /// ToArray, so each league gets its own array, and one league must be parsed at a time.
    /// </summary>
    private static readonly List<League.RewardInfo> s_rewards = new List<League.RewardInfo>();

    public League[] leagues;

    public LeaguesResponseDto(Variant json)
      : base(EClientCommand.AllLeagues)
    {
      var listArr = json["list"] as ProxyArray;
      leagues = new League[listArr.Count];
      for (int i = 0; i < leagues.Length; i++)
      {
        leagues[i] = ParseLeague(listArr[i] as ProxyObject);
      }
    }

    /// <summary>
    /// Highest place the reward table is padded to cover.
    /// </summary>
    private const int NEED_USER_COUNT = 100;

    private static League ParseLeague(ProxyObject json)
    {
      League league = new League();

      league.id = (int)json["id"];
      league.type = json["type"].AsEnum<League.EType>();
      league.order = (int)json["order"];
      league.title = json["title"];
      league.duration = (int)json["duration"];
      league.placesUp = (int)json["placesUp"];
      league.placesDown = (int)json["placesDown"];
      league.heroDailyExp = (int)json["heroDailyExp"];
      league.capsuleDailySoft = (int)json["capsuleDailySoft"];

      s_rewards.Clear();
      var rewardsArr = json["rewards"] as ProxyArray;
      for (int i = 0; i < rewardsArr.Count; i++)
      {
        s_rewards.Add(ParseReward(rewardsArr[i] as ProxyObject));
      }
      // After sorting, the last entry has the largest fromPlace, and its toPlace is checked below;
      // List.Sort does not keep the order of equal fromPlace values.
      s_rewards.Sort(SortReward);

      // Needs at least one reward entry: with an empty "rewards" array the index is -1 and this
      // throws.
      League.RewardInfo lastRewardPlace = s_rewards[s_rewards.Count - 1];
      if (lastRewardPlace.toPlace < NEED_USER_COUNT)
      {
        // Example: if the last range is 41–50, a range of 51–100 is added; if the last range
        // already reaches 100 or more, nothing is added.
        int fromPlace = lastRewardPlace.toPlace + 1;
        int toPlace = NEED_USER_COUNT;
        s_rewards.Add(League.RewardInfo.CreateWithEmptyReward(fromPlace, toPlace));//dummy для поиска наград
      }

      league.reward = s_rewards.ToArray();
      return league;
    }

    private static League.RewardInfo ParseReward(ProxyObject json)
    {
      League.RewardInfo r = new League.RewardInfo();
      r.fromPlace = (int)json["from"];
      r.toPlace = (int)json["to"];
      r.reward = (json["reward"] as ProxyArray).ParseResources();
      return r;
    }

    /// <summary>
    /// Orders ranges by ascending fromPlace only; toPlace plays no part.
    /// </summary>
    private static int SortReward(League.RewardInfo one, League.RewardInfo two)
    {
      return one.fromPlace.CompareTo(two.fromPlace);
    }
  }
}
