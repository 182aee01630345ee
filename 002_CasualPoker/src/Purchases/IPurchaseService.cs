/*
 * Purchase service: an initialization event, a success event that carries a string, and critical
 * and non-critical failure events kept apart. It also looks up SKUs by card name and buys by card
 * id.
 */
using System;
using NorleTia.Bank;

namespace CasualPoker.Purchases
{
    public interface IPurchaseService
    {
        event Action Initialized;
        event Action<string> PurchaseSucceeded;
        event Action PurchaseFailedCritical;
        event Action PurchaseFailedNotCritical;

        bool TryGetSku(string cardName, out SkuInfo sku);
        bool BuyProduct(string cardId);
    }
}
