/*
 * Card-move animation in which the base position is the source and destPos the destination.
 */
namespace CasualPoker.Model.Battle.Anim {
  public class CardMoveData : CardAnimData {
    public readonly CardPosition destPos;

    public CardMoveData(CardPosition sourcePos, CardPosition dp) : base(EAnimType.CardMove, sourcePos) {
      destPos = dp;
    }
  }
}
