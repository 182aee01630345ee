/*
 * Bonus parser whose events are reported as EEventType.BonusMoney; all parsing is inherited from
 * BonusParser.
 */
using CasualPoker.Model.Events;

namespace CasualPoker.Dto.Response.Events
{
  public class MoneyBonusParser : BonusParser
  {
    protected override EEventType eventType
    {
      get
      {
        return EEventType.BonusMoney;
      }
    }
  }
}
