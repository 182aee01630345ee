/*
 * Battle result with the winner, soft money, price, experience and optional league standings.
 * hasExpReward is always false, so hasReward depends only on a positive soft-money amount.
 */
using CasualPoker.Model.Ratings;

namespace CasualPoker.Model.Battle {
  public class FinishBattleData {
    public readonly int winnerId;
    public readonly int moneySoft;
    public readonly int battlePrice;
    public readonly long exp;
    public readonly LeagueData leagueData;

    public FinishBattleData(int winnerId, int moneySoft, int battlePrice, long exp, LeagueData leagueData) {
          this.winnerId = winnerId;
          this.moneySoft = moneySoft;
          this.battlePrice = battlePrice;
          this.exp = exp;
          this.leagueData = leagueData;
      }

    public bool hasReward => hasMoneyReward || hasExpReward;

    public bool hasMoneyReward => moneySoft > 0;

    public bool hasExpReward => false;

    /// <summary>
    /// League ratings exist whenever league data was supplied.
    /// </summary>
    public bool hasLeagueRatings => !(leagueData == null);

    public class LeagueData {
      public int leagueId;
      public int moneyDelta;
      public int startPlace;
      public LeaguePlayerData[] players;
    }
  }
}
