namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents an object that handles requests to process custom in-app purchases.
    /// </summary>
    public interface ICustomInAppPurchaseProcessor
    {
        /// <summary>
        /// Called when a custom in-app purchase is initiated.
        /// </summary>
        /// <param name="purchase">The custom in-app purchase being initiated.</param>
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }
}
