/*
 * Answer naming one chosen rank, under whatever confirmation type the caller passes.
 */
namespace CasualPoker.Model.Battle.Ability.Confirmation.OutgoingConfirmationParams {
  public class RankChooseOutParams : BaseOutConfirmationParams {
    public readonly Card.EValue rank;

    public RankChooseOutParams(EConfirmationType ct, Card.EValue rank) : base(ct) {
      this.rank = rank;
    }
  }
}
