/*
 * Request for the double-hand choice, carrying the offered cards; subclasses may replace the array
 * through the protected setter.
 */
namespace CasualPoker.Model.Battle.Ability.Confirmation.IncomingConfirmationParams {
  public class TwoHandsDropOneInParams : BaseInConfirmationParams {
    public TwoHandsDropOneInParams(AdvancedCard[] cards) : base(EConfirmationType.HandDoubleChoose) {
      this.cards = cards;
    }

    public AdvancedCard[] cards { get; protected set; }
  }
}
