/*
 * Change to player states, with an optional bank value that is null when none is given.
 */
using CasualPoker.Dto.Response.Utils;

namespace CasualPoker.Model.Battle.Impact {
  public class PlayersImpact {
    public readonly int? bankValue;
    public readonly PlayerStateImpact[] playerImpact;

    public PlayersImpact(PlayerStateImpact[] playerImpact, int? bankValue) {
      this.playerImpact = playerImpact;
      this.bankValue = bankValue;
    }
  }
}
