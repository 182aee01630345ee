/*
 * Informational event of the QuestProgress type, carrying a quest id and an integer progress
 * value.
 */
namespace CasualPoker.Model.Events
{
  public class QuestProgressEvent : InfoEvent
  {
    public readonly int idQuest;
    public readonly int progress;

    public QuestProgressEvent(int eventId, int idQuest, int progress) : base(eventId, EEventType.QuestProgress)
    {
      this.idQuest = idQuest;
      this.progress = progress;
    }
  }
}
