
/*
 * Special for a removed suit; its kind is always CardsSuitRemoved and it stores which suit was
 * removed. Equality first requires the base fields to match and then compares the suits. The
 * inherited hash ignores the suit.
 */
namespace CasualPoker.Model.Battle.Specials
{
    public class SuitRemovedSpecial : PlayerSpecial
    {
        public readonly Card.ESuit suit;

        public SuitRemovedSpecial(Card.ESuit suit, bool isUser) 
            : base(EPlayerSpecial.CardsSuitRemoved, isUser)
        {
            this.suit = suit;
        }

        public override bool Equals(PlayerSpecial other)
        {
            if (base.Equals(other))
            {
                var otherSuitRemoved = other as SuitRemovedSpecial;
                return otherSuitRemoved.suit == suit;
            }
            return false;
        }
    }
}
