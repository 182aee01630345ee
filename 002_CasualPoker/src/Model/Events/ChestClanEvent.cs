/*
 * Event fixed to the ChestClan type, carrying only a capsule type id.
 */
namespace CasualPoker.Model.Events
{
  public class ChestClanEvent : BaseEvent
  {
    public readonly int capsuleTypeId;

    public ChestClanEvent(int eventId, int capsuleTypeId) : base(eventId, EEventType.ChestClan)
    {
      this.capsuleTypeId = capsuleTypeId;
    }
  }
}
