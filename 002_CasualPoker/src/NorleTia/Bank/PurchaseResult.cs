namespace NorleTia.Bank
{
    /// <summary>
    /// A purchase the store reports as paid: the purchase data and the store's receipt as JSON text.
    /// </summary>
    public class PurchaseResult
    {
        public readonly PurchaseData data;
        public readonly string json;

        public PurchaseResult(PurchaseData data, string json)
        {
            this.data = data;
            this.json = json;
        }
    }
}
