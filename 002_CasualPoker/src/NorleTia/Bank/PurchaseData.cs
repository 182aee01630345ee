namespace NorleTia.Bank
{
    /// <summary>
    /// What is being bought: the product id, and the store's order fields when the store has
    /// filled them.
    /// </summary>
    public class PurchaseData
    {
        public readonly string orderId;
        public readonly string purchaseToken;
        public readonly string cardId;
        public readonly string developerPayload;
        public readonly string signature;

        public PurchaseData(string orderId, string purchaseToken, string cardId, string developerPayload, string signature)
        {
            this.orderId = orderId;
            this.purchaseToken = purchaseToken;
            this.cardId = cardId;
            this.developerPayload = developerPayload;
            this.signature = signature;
        }
    }
}
