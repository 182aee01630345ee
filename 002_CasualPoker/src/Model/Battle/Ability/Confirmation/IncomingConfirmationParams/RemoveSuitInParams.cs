/*
 * Suit-removal request fixed to its confirmation type, requiring exactly one selection.
 */
namespace CasualPoker.Model.Battle.Ability.Confirmation.IncomingConfirmationParams {
  public class RemoveSuitInParams : BaseSelectCardsInParams {
    public RemoveSuitInParams(ConfirmationCards cards) : base(EConfirmationType.RemoveCardsSuitChoose, cards, 1, 1) {
    }
  }
}
