/*
 * Answer carrying the player's card selection and its confirmation type; the deck and min/max
 * answers build on it.
 */
namespace CasualPoker.Model.Battle.Ability.Confirmation.OutgoingConfirmationParams {
  public class BaseSelectCardsOutParams : BaseOutConfirmationParams {
    public readonly ConfirmationCards cards;

    public BaseSelectCardsOutParams(EConfirmationType confirmationType, ConfirmationCards cards)
        : base(confirmationType) {
      this.cards = cards;
    }
  }
}
