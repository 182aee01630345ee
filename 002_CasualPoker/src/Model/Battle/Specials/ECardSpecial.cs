/*
 * Card specials; AbilityIgnoreNext is 3 here but 17 in EPlayerSpecial.
 */
namespace CasualPoker.Model.Battle.Specials
{
    public enum ECardSpecial
    {
        None = 0,
        Sequence = 1,
        Domination = 2,
        AbilityIgnoreNext = 3

    }
}
