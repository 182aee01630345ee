/*
 * Round result with the win type, the winners and, optionally, per-player card infos and board
 * cards.
 */
using System.Linq;

namespace CasualPoker.Model.Battle {
  public class FinishRoundData {
    public readonly EWinType winType;
    public RoundWinner[] winners;
    public AdvancedCard[] boardCards;
    public FinishRoundCardInfo[] cardInfos;

    public FinishRoundData(EWinType type, RoundWinner[] winners, FinishRoundCardInfo[] infos = null, AdvancedCard[] boardCards = null) {
      winType = type;
      cardInfos = infos;
      this.winners = winners;
      this.boardCards = boardCards;
    }

    /// <summary>
    /// Returns the first info with the given player id, or null when none matches or no infos were
    /// given.
    /// </summary>
    public FinishRoundCardInfo GetCardsInfoById(int id) {
      return cardInfos == null ? null : cardInfos.FirstOrDefault(info => info.id == id);
    }
  }
}
