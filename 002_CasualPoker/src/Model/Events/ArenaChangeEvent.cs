/*
 * Informational event carrying an arena id and a flag for whether the change counts as an upgrade.
 */
namespace CasualPoker.Model.Events
{
  public class ArenaChangeEvent : InfoEvent
  {
    public readonly int arenaId;
    public readonly bool isUpgrade;

    public ArenaChangeEvent(int eventId, int arenaId, bool isUpgrade, EEventType type) : base(eventId, type)
    {
      this.arenaId = arenaId;
      this.isUpgrade = isUpgrade;
    }
  }
}
