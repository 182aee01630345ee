/*
 * Bonus parser whose events are reported as EEventType.BonusReward, using BonusParser's parsing
 * unchanged.
 */
using CasualPoker.Model.Events;

namespace CasualPoker.Dto.Response.Events
{
  public class BonusRewardParser : BonusParser
  {
    protected override EEventType eventType
    {
      get
      {
        return EEventType.BonusReward;
      }
    }
  }
}
