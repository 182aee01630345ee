using System;

namespace NorleTia.Bank
{
    /// <summary>
    /// Stand-in for the platform store, used when no other store is given: it offers no products
    /// and answers every purchase as failed, so nothing is ever paid. A test that needs another
    /// answer passes its own IBillingBehavior.
    /// </summary>
    public class UnpaidBillingBehavior : IBillingBehavior
    {
        public void QueryInventory(string[] ids, Action<SkuInfo[]> onComplete)
        {
            onComplete.Fire(new SkuInfo[0]);
        }

        public void Purchase(PurchaseData data, Action<PurchaseResult> onPurchased, Action<bool> onFailed)
        {
            onFailed.Fire(false);
        }

        public void Consume(PurchaseResult result, Action onConsumed, Action<bool> onFailed)
        {
            onFailed.Fire(false);
        }
    }
}
