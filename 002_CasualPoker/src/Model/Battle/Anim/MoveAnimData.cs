/*
 * Animation entry moving from one animation place to another, with a type chosen by the caller.
 */
namespace CasualPoker.Model.Battle.Anim {
  public class MoveAnimData : BaseAnimData {
    public readonly EAnimPlace sourcePlace;
    public readonly EAnimPlace destPlace;

    public MoveAnimData(EAnimType at, EAnimPlace sourcePlace, EAnimPlace destPlace) : base(at) {
      this.sourcePlace = sourcePlace;
      this.destPlace = destPlace;
    }
  }
}
