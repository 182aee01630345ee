/*
 * Overrides the BonusParser hook to read "capsuleId" and build a CapsuleBonusEvent. That
 * constructor takes no type, so this override never reads eventType.
 */
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Model.Events;
using CasualPoker.Model.Res;
using TinyJSON;

namespace CasualPoker.Dto.Response.Events
{
  public class CapsuleBonusParser : BonusParser
  {
    protected override BonusEvent CreateEvent(ProxyObject paramsJson, int id, Resource[] bonuses, string hash)
    {
      int capsuleId = paramsJson["capsuleId"].AsInt();
      return new CapsuleBonusEvent(id, capsuleId, bonuses, hash);
    }

    protected override EEventType eventType
    {
      get
      {
        return EEventType.BonusCapsule;
      }
    }
  }
}
