/*
 * Answer to the min-or-max view request; isMax holds the choice and is set only by the
 * constructor.
 */
namespace CasualPoker.Model.Battle.Ability.Confirmation.OutgoingConfirmationParams {
  public class ShowMinMaxRivalCardOutParams : BaseOutConfirmationParams {
    public ShowMinMaxRivalCardOutParams(bool isMax) : base(EConfirmationType.ViewCardMinMaxChoose) {
      this.isMax = isMax;
    }

    public bool isMax { get; private set; }
  }
}
