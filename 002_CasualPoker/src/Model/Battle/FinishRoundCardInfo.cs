/*
 * One player's round result: the hand, the cards forming the combination, and the combination
 * parsed from its description text.
 */
using System.Text;

using UnityEngine;

namespace CasualPoker.Model.Battle {
  public class FinishRoundCardInfo {
    public int id { get; private set; }

    public AdvancedCard[] hand { get; private set; }

    public ECombination combination { get; private set; }

    public AdvancedCard[] combinationCards { get; private set; }

    public FinishRoundCardInfo(int playerId, AdvancedCard[] combinationCards, string combinationName, AdvancedCard[] handCards) {
      id = playerId;
      hand = handCards;
      this.combinationCards = combinationCards;
      combination = EnumUtils.GetValueFromDescription<ECombination>(combinationName);
    }

    /// <summary>
    /// Prints the combination's enum name and then each combination card's name followed by a
    /// space, for example "AS KS " for two cards.
    /// </summary>
    public override string ToString() {
      StringBuilder sb = new StringBuilder();
      sb.Append(combination);
      sb.Append(" ");
      for (int i = 0; i < combinationCards.Length; i++) {
        var card = combinationCards[i].card;
        sb.Append(card);
        sb.Append(" ");
      }
      return sb.ToString();
    }
  }
}
