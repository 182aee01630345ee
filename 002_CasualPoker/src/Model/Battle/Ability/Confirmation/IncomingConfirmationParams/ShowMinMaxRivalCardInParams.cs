/*
 * Request for the min-or-max card view choice that carries nothing but its confirmation type.
 */
namespace CasualPoker.Model.Battle.Ability.Confirmation.IncomingConfirmationParams {
  public class ShowMinMaxRivalCardInParams : BaseInConfirmationParams {
    public ShowMinMaxRivalCardInParams() : base(EConfirmationType.ViewCardMinMaxChoose) {
    }
  }
}
