/*
 * Marks types that expose a purchase hash string.
 */
namespace CasualPoker.Purchases
{
    public interface IHasPurchaseHash
    {
        string purchaseHash { get; }
    }
}
