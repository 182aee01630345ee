using NorleTia.Bank;
using NorleTia.Misc;

namespace CasualPoker.Purchases
{
    /// <summary>
    /// Returns a platform billing backend.
    /// </summary>
    public interface ICustomBillingFactory
    {
        IBillingBehavior TryToCreate();
    }
}
