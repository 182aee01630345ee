/*
 * Purchase service that never buys anything. It holds an optional SKU array set through SetSkus
 * and answers lookups by matching ids one by one. BuyProduct always returns false and raises none
 * of its four events. The class also acts as its own IPurchaseServiceHolder, and NULL_INSTANCE
 * gives callers one shared object to use.
 */
using System;
using NorleTia.Bank;

namespace CasualPoker.Purchases
{
    public class MockPurchaseService : IPurchaseService, IPurchaseServiceHolder
    {
        public static readonly MockPurchaseService NULL_INSTANCE = new MockPurchaseService();

        private SkuInfo[] _skus;

        public MockPurchaseService()
        {
        }

        public void SetSkus(SkuInfo[] s)
        {
            _skus = s;
        }

        public bool TryGetSku(string cardName, out SkuInfo sku)
        {
            // Assigned first so the out parameter is valid on the no-match path, including when
            // SetSkus was never called.
            sku = default(SkuInfo);

            if (_skus != null)
            {
                foreach (var skuInfo in _skus)
                {
                    if (skuInfo.id == cardName)
                    {
                        sku = skuInfo;
                        return true;
                    }
                }
            }

            return false;
        }

        public bool BuyProduct(string cardId)
        {
            // These calls only reference the event fields; none of the events is raised here.
            GC.KeepAlive(Initialized);
            GC.KeepAlive(PurchaseSucceeded);
            GC.KeepAlive(PurchaseFailedCritical);
            GC.KeepAlive(PurchaseFailedNotCritical);

            return false;
        }

        public event Action Initialized;
        public event Action<string> PurchaseSucceeded;
        public event Action PurchaseFailedCritical;
        public event Action PurchaseFailedNotCritical;

        IPurchaseService IPurchaseServiceHolder.purchases
        { get { return this; } }
    }
}
