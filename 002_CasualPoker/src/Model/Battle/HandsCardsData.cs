/*
 * Splits a player's cards into two hands by each card's handId and keeps each hand sorted by
 * position.
 */
using System.Collections.Generic;
using CasualPoker.Dto.Response.Utils;

namespace CasualPoker.Model.Battle {
  public class HandsCardsData {
    private const int MAX_HANDS = 2;

    private const int FIRST_HAND_ID = 0;
    private const int SECOND_HAND_ID = 1;
    private readonly List<AdvancedCard>[] _hands;

    public HandsCardsData()  {
      _hands = new List<AdvancedCard>[MAX_HANDS];
      for (int i = 0; i < MAX_HANDS; i++) {
        _hands[i] = new List<AdvancedCard>();
      }
    }
    /// <summary>
    /// Clears both hands first, so each call replaces earlier contents; a handId other than 0 or 1
    /// throws IndexOutOfRangeException.
    /// </summary>
    public void ParseHands(IList<AdvancedCard> allHandCards) {
      for (int i = 0; i < MAX_HANDS; i++) {
        _hands[i].Clear();
      }

      for (int j = 0; j < allHandCards.Count; j++) {
        AdvancedCard card = allHandCards[j];
        _hands[card.handId].Add(card);
      }

      for (int i = 0; i < MAX_HANDS; i++) {
        _hands[i].Sort();
      }
    }

    public List<AdvancedCard> firstHand => _hands[FIRST_HAND_ID];

    public List<AdvancedCard> secondHand => _hands[SECOND_HAND_ID];

    /// <summary>
    /// A second hand counts only if it holds a card not marked removed, so a hand of only "--"
    /// cards counts as absent.
    /// </summary>
    public bool hasSecondHand {
      get {
        if (secondHand.Count > 0) {
          foreach (var card in secondHand) {
            if (! card.isRemovedCard) {
              return true;
            }
          }
        }
        return false;
      }
    }
  }
}
