using System;

namespace NorleTia.Bank
{
    /// <summary>
    /// A platform store: lists products, takes payment and consumes paid purchases. Each call
    /// answers once through one of its callbacks.
    /// </summary>
    public interface IBillingBehavior
    {
        /// <summary>
        /// Answers with the products of the given ids that the store offers.
        /// </summary>
        void QueryInventory(string[] ids, Action<SkuInfo[]> onComplete);

        /// <summary>
        /// onPurchased gets the paid purchase; onFailed gets true when the player cancelled.
        /// </summary>
        void Purchase(PurchaseData data, Action<PurchaseResult> onPurchased, Action<bool> onFailed);

        /// <summary>
        /// Marks a paid purchase as delivered, so the store does not report it again.
        /// onFailed gets true when the consume was cancelled.
        /// </summary>
        void Consume(PurchaseResult result, Action onConsumed, Action<bool> onFailed);
    }
}
