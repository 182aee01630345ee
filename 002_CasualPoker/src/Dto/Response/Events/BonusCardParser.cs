/*
 * Bonus parser whose events are reported as EEventType.BonusCards; BonusParser does all of the
 * parsing.
 */
using CasualPoker.Model.Events;

namespace CasualPoker.Dto.Response.Events
{
  public class BonusCardParser : BonusParser
  {
    protected override EEventType eventType
    {
      get
      {
        return EEventType.BonusCards;
      }
    }
  }
}
