/*
 * A resource of kind cardType that gives an amount of cards of one rarity, both fixed at
 * construction.
 */
using CasualPoker.Model.Ability;

namespace CasualPoker.Model.Res
{
    public class CardTypeResource : Resource
    {
        public readonly ERarity rarity;
        public readonly int amount;

        public CardTypeResource(ERarity rarity, int amount) : base(EResource.cardType)
        {
            this.rarity = rarity;
            this.amount = amount;
        }
    }
}
