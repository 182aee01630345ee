/*
 * Event fixed to the CapsuleTime type. It wraps the raw timeToReady integer in a TimeMark at
 * construction, alongside a capsule type id.
 */
using Utils;

namespace CasualPoker.Model.Events
{
  public class CapsuleTimeEvent : BaseEvent
  {
    public readonly int capsuleTypeId;
    public readonly TimeMark timeMark;

    public CapsuleTimeEvent(int eventId, int timeToReady, int capsuleTypeId) : base(eventId, EEventType.CapsuleTime)
    {
      timeMark = new TimeMark(timeToReady);
      this.capsuleTypeId = capsuleTypeId;
    }


  }
}
