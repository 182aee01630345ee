/*
 * Bank card categories with lowercase names and undefined as the zero default.
 */
namespace CasualPoker.Model.Bank
{
    public enum EBankCategory
    {
        undefined = 0,
        offerDaily = 1,
        moneySoft = 2,
        capsulesUsual = 3,
        capsulesHard = 4,
        capsulesGacha = 5
    }
}
