/*
 * Factory that returns an IBillingBehavior through TryToCreate.
 */
using NorleTia.Bank;

namespace CasualPoker.Purchases
{
    public interface ICustomBillingFactory
    {
        IBillingBehavior TryToCreate();
    }
}
