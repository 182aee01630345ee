/*
 * Builds a PaymentFailedEvent from the required "hash" param and an "errorCode" read with
 * GetValueSave. The "errorMsg" param only appears in the trace log and is not stored on the event.
 */
using NorleTia;
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Model.Events;
using CasualPoker.Model.Res;
using static CasualPoker.Model.CommandType;
using TinyJSON;

namespace CasualPoker.Dto.Response.Events
{
  public class PaymentFailedParser : EventsParser
  {
    protected override BaseEvent CreateEvent(int id, EEventType type, ProxyObject paramsJson, int timeRemain)
    {
      string payHash = paramsJson["hash"];
      int errorCode = paramsJson.GetValueSave<int>("errorCode");
      Log.Trace(string.Format("[PaymentFailedParser] CreateEvent id={0} hash={1} errorCode={2}, errorMsg={3}",
          id, payHash, errorCode, paramsJson.GetValueSave<string>("errorMsg")));
      return new PaymentFailedEvent(id, payHash, errorCode);
    }
  }
}
