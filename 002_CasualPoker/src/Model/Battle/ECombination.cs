/*
 * Poker hands numbered from 1 for a royal flush down to 10 for a high card, matching the standard
 * ranking, so a lower value names a stronger hand. Description strings hold uppercase names such
 * as ONE_PAIR.
 */
using System.ComponentModel;

namespace CasualPoker.Model.Battle
{
    public enum ECombination
    {
        Undefined = 0,
        [Description("ROYAL_FLUSH")] RoyalFlush = 1,
        [Description("STRAIGHT_FLUSH")] StraightFlush = 2,
        [Description("FOUR_OF_KIND")] FourKind = 3,
        [Description("FULL_HOUSE")] FullHouse = 4,
        [Description("FLUSH")] Flush = 5,
        [Description("STRAIGHT")] Straight = 6,
        [Description("THREE_OF_KIND")] ThreeKind = 7,
        [Description("TWO_PAIR")] TwoPairs = 8,
        [Description("ONE_PAIR")] OnePair = 9,
        [Description("HIGH_CARD")] HighCard = 10,
    }
}
