/*
 * Card-selection answer that also records whether the max option was chosen, with the type set by
 * the caller.
 */
namespace CasualPoker.Model.Battle.Ability.Confirmation.OutgoingConfirmationParams {
  public class SelectWithMinMaxOutParams : BaseSelectCardsOutParams {
    public readonly bool isMax;

    public SelectWithMinMaxOutParams(EConfirmationType confirmationType, ConfirmationCards cards, bool isMax)
        : base(confirmationType, cards) {
      this.isMax = isMax;
    }
  }
}
