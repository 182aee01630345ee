/*
 * Bonus event fixed to the BonusCapsule type that also records which capsule type the bonuses came
 * with.
 */
using CasualPoker.Model.Res;

namespace CasualPoker.Model.Events
{
  public class CapsuleBonusEvent : BonusEvent
  {
    public readonly int capsuleTypeId;

    public CapsuleBonusEvent(int eventId, int capsuleTypeId, Resource[] bonuses, string purchaseHash) : base(eventId, EEventType.BonusCapsule, bonuses, purchaseHash)
    {
      this.capsuleTypeId = capsuleTypeId;
    }
  }
}
