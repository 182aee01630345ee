/*
 * Action carrying an amount. The private constructor limits it to Call and AllIn, each built by a
 * factory that takes the value.
 */
namespace CasualPoker.Model.Battle.Actions {
  public class ValuePlayerAction : PlayerAction {
    public readonly int value;

    private ValuePlayerAction(EActionType actionType, int value) : base(actionType) {
      this.value = value;
    }

    public static ValuePlayerAction Call(int value) {
      return new ValuePlayerAction(EActionType.Call, value);
    }

    public static ValuePlayerAction AllIn(int value) {
      return new ValuePlayerAction(EActionType.AllIn, value);
    }
  }
}
