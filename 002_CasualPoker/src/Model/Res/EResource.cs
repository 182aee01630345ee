/*
 * Resource kinds from money to bankcard, with undefined as zero.
 */
namespace CasualPoker.Model.Res
{
    public enum EResource
    {
        undefined = 0,
        money = 1,
        capsule = 2,
        card = 3,
        cardType = 4,
        exp = 5,
        cardAny = 6,
        bankcard = 7
    }
}
