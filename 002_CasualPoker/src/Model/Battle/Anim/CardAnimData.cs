/*
 * Animation entry tied to one card position, with a type chosen by the caller.
 */
namespace CasualPoker.Model.Battle.Anim {
  public class CardAnimData : BaseAnimData {
    public readonly CardPosition cardPosition;

    public CardAnimData(EAnimType at, CardPosition cp) : base(at) {
      cardPosition = cp;
    }
  }
}
