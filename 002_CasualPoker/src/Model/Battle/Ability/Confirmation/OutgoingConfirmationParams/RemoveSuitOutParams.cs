/*
 * Answer to the suit-removal request, holding the chosen suit as a string in the suites field.
 */
namespace CasualPoker.Model.Battle.Ability.Confirmation.OutgoingConfirmationParams {
  public class RemoveSuitOutParams : BaseOutConfirmationParams {
    public string suites;

    public RemoveSuitOutParams(string suit) : base(EConfirmationType.RemoveCardsSuitChoose) {
      suites = suit;
    }
  }
}
