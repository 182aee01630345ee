/*
 * Answer to the double-hand choice. It keeps only the plain Card of each offered card, dropping
 * position and effects, and requires exactly two cards.
 */
using System.Runtime.Serialization;

namespace CasualPoker.Model.Battle.Ability.Confirmation.OutgoingConfirmationParams {
  public class TwoHandsDropOneOutParams : BaseOutConfirmationParams {

    public Card[] cards;

    public TwoHandsDropOneOutParams(AdvancedCard[] cards) : base(EConfirmationType.HandDoubleChoose) {
      this.cards = new Card[cards.Length];
      for (var i = 0; i < cards.Length; i++) {
        this.cards[i] = cards[i].card;
      }

      CheckDataConsistency();
    }

    /// <summary>
    /// Runs after the copy, so an array of one or three cards throws InvalidDataContractException
    /// from the constructor.
    /// </summary>
    private void CheckDataConsistency() {
      if (cards.Length != 2) {
        throw new InvalidDataContractException("Must be two cards");
      }
    }
  }
}
