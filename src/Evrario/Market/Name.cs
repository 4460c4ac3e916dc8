namespace Evrario.Market
{
    /// <summary>
    /// Ids of the framework's own products: each is the product's code, its store SKU.
    /// </summary>
    public static class Name
    {
        public const string NO_ADS = "no_ads";
        public const string SUBSCRIPTION = "vip";
        /// <summary>
        /// Ads removal that comes with the subscription; the shop lists it only while
        /// subscriptions are enabled.
        /// </summary>
        public const string COMP_ADS_REMOVAL = "comp_ads_removal";
    }
}
