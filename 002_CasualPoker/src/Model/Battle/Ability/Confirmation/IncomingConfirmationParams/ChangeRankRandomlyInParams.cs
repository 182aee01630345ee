/*
 * Variant of the rank-change request tagged with the random-choose type. It adds one integer
 * parameter and reuses the parent's counter, limits and validity rule.
 */
using System.Collections.Generic;

namespace CasualPoker.Model.Battle.Ability.Confirmation.IncomingConfirmationParams {
  public class ChangeRankRandomlyInParams : ChangeCardCommonRankInParams {
    public readonly int changeRankValueParam;
    
    public ChangeRankRandomlyInParams(int changeRankValueParam, int counter, int maxRankMod, ConfirmationCards cards, IList<ChangeRankLimit> limits)
    : base (counter, maxRankMod, cards, limits, EConfirmationType.ChangeCardCommonRankRandomChoose) {
      this.changeRankValueParam = changeRankValueParam;
    }
  }
}
