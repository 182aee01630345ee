/*
 * Positions of the cards forming a combination, split into board, user and rival groups.
 */
using System.Collections.Generic;
using CasualPoker.Model.Battle.Anim;

namespace CasualPoker.Model.Battle {
  public class BattleCardsCombinationData {
    public readonly ECombination combination;
    public readonly CardPosition[] board;
    public readonly CardPosition[] user;
    public readonly CardPosition[] rival;
    
    public BattleCardsCombinationData(ECombination combination, CardPosition[] board, CardPosition[] user, CardPosition[] rival) {
      this.combination = combination;
      this.board = board;
      this.user = user;
      this.rival = rival;
    }

    /// <summary>
    /// Yields user positions, then rival, then board, lazily; a null array throws once enumeration
    /// reaches it.
    /// </summary>
    public IEnumerable<CardPosition> GetAllCardPositions() {
      foreach (var cp in user) {
        yield return cp;
      }
      foreach (var cp in rival) {
        yield return cp;
      }
      foreach (var cp in board) {
        yield return cp;
      }
    }
  }
}
