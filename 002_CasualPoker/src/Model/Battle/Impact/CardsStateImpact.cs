/*
 * Change to card state: new board cards plus each user's cards keyed by user id, with EMPTY_DICT
 * as a shared empty map.
 */
using System.Collections.Generic;

namespace CasualPoker.Model.Battle.Impact {
  public class CardsStateImpact {
    public static readonly IDictionary<int, AdvancedCard[]> EMPTY_DICT = new Dictionary<int, AdvancedCard[]>();
    
    public readonly AdvancedCard[] boardCards;

    public readonly IDictionary<int, AdvancedCard[]> usersCards;
    
    public CardsStateImpact(AdvancedCard[] boardCards, IDictionary<int, AdvancedCard[]> usersCards) {
      this.boardCards = boardCards;
      this.usersCards = usersCards;
    }
  }
}
