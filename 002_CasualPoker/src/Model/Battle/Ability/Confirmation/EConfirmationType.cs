/*
 * Confirmation kinds for abilities, each named for the choice it asks of the player, such as a
 * card to lock, swap or hide, or a rank, suit or colour. Values run explicitly from Undefined at 0
 * to 28. A new entry needs an unused number, because reusing one would turn two names into aliases
 * of the same value.
 */
namespace CasualPoker.Model.Battle.Ability.Confirmation
{
    public enum EConfirmationType
    {
        Undefined = 0,
        ViewRankChoose = 1, 
        LockCardChoose = 2,
        HandCardsChoose = 3, 
        BurnCardMyChoose = 4,
        HandDoubleChoose = 5,
        BuyCardHandChoose = 6,
        ChangeCardMyChoose = 7,
        ChangeCardAnyChoose = 8,
        HideCardCommonChoose = 9,
        ViewCardMinMaxChoose = 10,
        RemoveCardsSuitChoose = 11,
        ChangeCardColorChoose = 12,
        ChangeCardCommonChoose = 13,
        ChangeCardMyRankChoose = 14,
        ChangeCardAny2DeckChoose = 15,
        ChangeCardMyToCommonChoose = 16,
        ChangeCardCommonRankChoose = 17, 
        ChangeCardMyToOppositeChoose = 18,
        ChangeCardMyRankRandomChoose = 19,
        ChangeCardMyToOpponentChoose = 20,
        LockCardsMyAndOpponentChoose = 21,
        ChangeCardsMyAndOpponentChoose = 22,
        ChangeCardMyLikeOpponentChoose = 23,
        ChangeCardCommonFromListChoose = 24,
        ChangeCardCommonToOpponentChoose = 25,
        ChangeCardCommonRankRandomChoose = 26,
        IgnoreCardCommonInOpponentComboChoose = 27,
        ChangeCardCommonToOpponentMinMaxChoose = 28
    }

}
