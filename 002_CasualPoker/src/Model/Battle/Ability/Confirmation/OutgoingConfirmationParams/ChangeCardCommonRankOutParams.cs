/*
 * Answer to the rank-change request. Cards are stored by name, so a Ten of Hearts built from its
 * enums becomes "TH". The rank deltas at the same indexes go with those cards.
 */
namespace CasualPoker.Model.Battle.Ability.Confirmation.OutgoingConfirmationParams {
  public class ChangeCardCommonRankOutParams : BaseOutConfirmationParams {
    public string[] cards;

    public int[] ranksDelta;

    public ChangeCardCommonRankOutParams(Card[] cards, int[] ranks)
        : base(EConfirmationType.ChangeCardCommonRankChoose) {
      ranksDelta = ranks;
      this.cards = new string[cards.Length];
      for (var i = 0; i < cards.Length; i++) {
        this.cards[i] = cards[i].strName;
      }
    }
  }
}
