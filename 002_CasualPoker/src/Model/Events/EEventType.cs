/*
 * Event kinds that IEventListener filters on through eventType, numbered 0 to 15. They cover
 * capsule timers, bonuses, payment results, offers, clan chests, leagues, quests and the rate-us
 * prompt.
 */
namespace CasualPoker.Model.Events
{
    public enum EEventType
    {
        Undefined = 0,
        CapsuleTime = 1,
        BonusCapsule = 2,
        BonusCards = 3,
        BonusMoney = 4,
        BonusReward = 5,
        PaymentFailed = 6,
        RateUs = 7,
        OfferDaily = 8,
        ChestClan = 9,
        LeagueFinish = 10,
        QuestProgress = 11,
        OldUser = 12,
        PaymentPromoSuccess = 13,
        PaymentCapsuleSuccess = 14,
        PaymentGoodSuccess = 15
    }
}
