/*
 * Ability identifiers with None as zero. Values up to 13 are explicit, so inserting new names
 * leaves existing numbers unchanged.
 */
namespace CasualPoker.Model.Ability
{
    public enum EAbility
    {
        None = 0,

        BoardCard6 = 1,

        ChangeCardCommonChoose = 2,
        ChangeCardMyToCommonChoose = 3,
        ChangeCardCommonRankChoose = 4,
        ChangeCardMyToOpponentChoose = 5,
        ChangeCardsMy = 6,
        HandDouble = 7,
        HandDoubleChoose = 8,
        Hand3CardsChoose = 9,
        HandMinCards = 10,
        LockCardChoose = 11,
        ViewCardsOpponent = 12,
        HideCardCommonChoose = 13
    }
}
