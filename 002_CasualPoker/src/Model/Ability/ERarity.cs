/*
 * Rarity tiers from Normal to Legendary, with Undefined as zero.
 */
namespace CasualPoker.Model.Ability
{
    public enum ERarity
    {
        Undefined = 0,
        Normal = 1,
        Uncommon = 2,
        Rare = 3,
        Epic = 4,
        Legendary = 5
    }
}
