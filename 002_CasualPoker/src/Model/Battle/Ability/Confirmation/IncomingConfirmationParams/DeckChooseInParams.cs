/*
 * Card-selection request that also carries a deck to choose from, with the confirmation type and
 * selection bounds given by the caller.
 */
namespace CasualPoker.Model.Battle.Ability.Confirmation.IncomingConfirmationParams {
  public class DeckChooseInParams : BaseSelectCardsInParams {
    public readonly Card[] deck;

    public DeckChooseInParams(EConfirmationType type, Card[] deck, ConfirmationCards cards, int countMax, int countMin)
    : base(type, cards, countMax, countMin) {
      this.deck = deck;
    }
  }
}
