/*
 * Raise action offering the allowed amount range from minValue to maxValue.
 */
namespace CasualPoker.Model.Battle.Actions {
  public class RaiseAction : PlayerAction {
    public readonly int minValue;
    public readonly int maxValue;

    public RaiseAction(int min, int max) : base(EActionType.Raise) {
      minValue = min;
      maxValue = max;
    }
  }
}
