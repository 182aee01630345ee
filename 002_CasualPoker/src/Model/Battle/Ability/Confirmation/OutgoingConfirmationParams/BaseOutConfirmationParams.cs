/*
 * Root of the player's answers to confirmation requests, each recording the confirmation type it
 * replies to, fixed at construction.
 */
namespace CasualPoker.Model.Battle.Ability.Confirmation.OutgoingConfirmationParams {
  public abstract class BaseOutConfirmationParams {
    protected BaseOutConfirmationParams(EConfirmationType confirmationType) {
      type = confirmationType;
    }

    public EConfirmationType type { get; private set; }
  }
}
