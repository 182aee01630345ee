/*
 * Turn-ending action whose finish type says whether the round completes or the opponent moves
 * next; both flags read that single value.
 */
namespace CasualPoker.Model.Battle.Actions {
  public class FinishTurnAction : PlayerAction {

    public readonly EFinishType nextTurn;

    public FinishTurnAction(EFinishType nt) : base(PlayerAction.EActionType.FinishTurn) {
      nextTurn = nt;
    }

    public bool isRoundCompleting => nextTurn == EFinishType.completeRound;
      
    public bool isOpponentTurnNext => nextTurn == EFinishType.opponentTurn;
      
    public enum EFinishType {
      completeRound = 0,
      opponentTurn
    }
  }
}
