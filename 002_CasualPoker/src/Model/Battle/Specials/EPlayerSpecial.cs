/*
 * Player-level specials numbered 0 to 17. Sequence and Domination share their values with
 * ECardSpecial, but AbilityIgnoreNext does not. For example, casting
 * ECardSpecial.AbilityIgnoreNext (3) to this enum yields RaiseDouble.
 */
namespace CasualPoker.Model.Battle.Specials
{
    public enum EPlayerSpecial
    {
        None = 0,
        Sequence = 1,
        Domination = 2,

        RaiseDouble = 3,
        AbilitiesDisableAll = 4,
        CallAndCheckDisable = 5,
        ShowdownUse1HandCard = 6,
        ShowdownComboWinRevert = 7,
        ShowdownUseAllHandCards = 8,
        ManaAddOnRoundNext = 9,
        CardsSuitRemoved = 10,
        ComboGuaranteePair1 = 11,
        ComboGuaranteePair2 = 12,
        ComboGuaranteeThree = 13,
        SequenceRound = 14,
        AbilityBuyManaToOpponent = 15,
        ManaDecreaseIfFold = 16,
        AbilityIgnoreNext = 17
    }
}
