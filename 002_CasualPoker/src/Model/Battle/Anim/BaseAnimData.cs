/*
 * Base animation entry that records only its animation type.
 */
namespace CasualPoker.Model.Battle.Anim {
  public class BaseAnimData {
    public readonly EAnimType animType;
    
    public BaseAnimData(EAnimType at) {
      animType = at;
    }
  }
}
