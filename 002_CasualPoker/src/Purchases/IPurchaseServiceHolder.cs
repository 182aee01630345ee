/*
 * Exposes an IPurchaseService, as IMoneyController's purchases property also does.
 */
namespace CasualPoker.Purchases
{
    public interface IPurchaseServiceHolder
    {
        IPurchaseService purchases { get; }
    }
}
