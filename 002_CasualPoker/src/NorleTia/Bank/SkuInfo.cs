namespace NorleTia.Bank
{
    /// <summary>
    /// A store product as the store lists it: its id, its price text in the store's own format
    /// (e.g. "4,99") and the currency code. The default value has a null id.
    /// </summary>
    public struct SkuInfo
    {
        public readonly string id;
        public readonly string price;
        public readonly string currencyCode;

        public SkuInfo(string id, string price, string currencyCode)
        {
            this.id = id;
            this.price = price;
            this.currencyCode = currencyCode;
        }
    }
}
