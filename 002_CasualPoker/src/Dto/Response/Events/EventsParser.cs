/*
 * Parses one server event. ParseEvent reads the common envelope (id, needConfirm, isDeleted,
 * params, timeRemain), returns a RemoveEvent for deletions and otherwise hands params to the
 * subclass's CreateEvent. EventsParserFactory maps each EEventType to a parser instance held in a
 * static field and reused for every call, and sends unmapped types to BaseEventParser. None of the
 * parsers shown have instance fields, so one instance can serve every event of its type.
 */
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Model.Events;
using CasualPoker.Model.Res;
using TinyJSON;

namespace CasualPoker.Dto.Response.Events
{
  public abstract class EventsParser
  {
    public BaseEvent ParseEvent(ProxyObject json, EEventType type)
    {
      int id = json["id"].AsInt();
      bool needConfirm = json["needConfirm"].AsBoolean();
      // Deletion is only recognised when needConfirm is true, and only the presence of "isDeleted"
      // is checked, not its value; with needConfirm false the event is parsed normally.
      if (needConfirm && json.Contains("isDeleted"))
      {
        return new RemoveEvent(id, type);
      }
      else
      {
        // paramsJson is null when "params" is not an object; parsers such as OfferDailyParser and
        // RateUsEventParser never read it.
        ProxyObject paramsJson = json["params"] as ProxyObject;
        int timeRemain = json.GetValueSave<int>("timeRemain");
        return CreateEvent(id, type, paramsJson, timeRemain);
      }
    }

    protected abstract BaseEvent CreateEvent(int id, EEventType type, ProxyObject paramsJson, int timeRemain);
  }

  public static class EventsParserFactory
  {
    private static readonly EventsParser s_capsuleTime = new CapsuleTimeParser();
    private static readonly EventsParser s_capsuleBonus = new CapsuleBonusParser();
    private static readonly EventsParser s_moneyBonus = new MoneyBonusParser();
    private static readonly EventsParser s_paymentFailed = new PaymentFailedParser();
    private static readonly EventsParser s_rateUs = new RateUsEventParser();
    private static readonly EventsParser s_bonusCardParser = new BonusCardParser();
    private static readonly EventsParser s_offerDailyParser = new OfferDailyParser();
    private static readonly EventsParser s_chestClanParser = new ChestClanParser();
    private static readonly EventsParser s_bonusRewardParser = new BonusRewardParser();
    private static readonly EventsParser s_leagueFinishParser = new LeagueFinishParser();
    private static readonly EventsParser s_questProgressParser = new QuestProgressParser();
    private static readonly EventsParser s_baseParser = new BaseEventParser();

    /// <summary>
    /// Example: EEventType.OldUser has no case here, so it gets BaseEventParser, which turns it
    /// into an InfoEvent.
    /// </summary>
    public static EventsParser GetParser(EEventType type)
    {
      switch (type)
      {
        case EEventType.CapsuleTime:
          {
            return s_capsuleTime;
          }

        case EEventType.BonusCapsule:
          {
            return s_capsuleBonus;
          }

        case EEventType.BonusMoney:
          {
            return s_moneyBonus;
          }

        case EEventType.PaymentFailed:
          {
            return s_paymentFailed;
          }

        case EEventType.RateUs:
          {
            return s_rateUs;
          }

        case EEventType.BonusCards:
          {
            return s_bonusCardParser;
          }

        case EEventType.OfferDaily:
          {
            return s_offerDailyParser;
          }

        case EEventType.ChestClan:
          {
            return s_chestClanParser;
          }

        case EEventType.BonusReward:
          {
            return s_bonusRewardParser;
          }

        case EEventType.LeagueFinish:
          {
            return s_leagueFinishParser;
          }

        case EEventType.QuestProgress:
          {
            return s_questProgressParser;
          }
        // Every type without its own case shares the single BaseEventParser instance, which is why
        // ParseEvent takes the type as an argument.
        default:
          return s_baseParser;
      }
    }
  }
}
