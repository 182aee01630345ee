/*
 * Describes a request to change the ranks of chosen cards. The counter is passed to the
 * card-selection base as both the maximum and the minimum selection count. The request also keeps
 * the largest allowed rank modification and a list of per-card rank limits.
 */
using System;
using System.Collections.Generic;

namespace CasualPoker.Model.Battle.Ability.Confirmation.IncomingConfirmationParams {
  public class ChangeCardCommonRankInParams : BaseSelectCardsInParams {
    public ChangeCardCommonRankInParams(int counter, int maxRankMod, ConfirmationCards cards, IList<ChangeRankLimit> limits, EConfirmationType type = EConfirmationType.ChangeCardCommonRankChoose) : base(type, cards, counter, counter) {
      maxRankModification = maxRankMod;
      this.counter = counter;
      this.limits = limits;
    }

    public int counter { get; private set; }

    public int maxRankModification { get; private set; }

    public IList<ChangeRankLimit> limits { get; private set; }

    /// <summary>
    /// The request is valid only with a positive counter, so zero or a negative counter means
    /// nothing can be chosen.
    /// </summary>
    public override bool isValid => counter > 0;

    /// <summary>
    /// Scans the limits in order with Card.Equals, which compares suit, rank and name, and returns
    /// the first match or null.
    /// </summary>
    public ChangeRankLimit GetLimitByCard(Card card) {
      for (var i = 0; i < limits.Count; i++) {
        if (limits[i].card.Equals(card)) {
          return limits[i];
        }
      }
      return null;
    }

    public class ChangeRankLimit {
      public ChangeRankLimit(Card card, Card.EValue min, Card.EValue max) {
        this.card = card;
        this.max = max;
        this.min = min;
      }
      
      public Card card { get; private set; }

      public Card.EValue max { get; private set; }

      public Card.EValue min { get; private set; }
    }
  }
}
