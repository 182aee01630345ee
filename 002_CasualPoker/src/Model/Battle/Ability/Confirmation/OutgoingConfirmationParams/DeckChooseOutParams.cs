/*
 * Answer to a deck choice: the card picked from the deck plus the selected cards, under the
 * caller's confirmation type.
 */
namespace CasualPoker.Model.Battle.Ability.Confirmation.OutgoingConfirmationParams {
  public class DeckChooseOutParams : BaseSelectCardsOutParams {
    public readonly Card card;

    public DeckChooseOutParams(EConfirmationType confirmationType, Card card, ConfirmationCards cards)
    : base(confirmationType, cards) {
      this.card = card;
    }
  }
}
