namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Passed to IDefaultInAppPurchaseProcessor.ProcessCompletedInAppPurchase when a default
    /// purchase completes.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Gets the product ID associated with the purchase.
        /// </summary>
        string ProductId { get; }

        /// <summary>
        /// Finishes the purchase and delivers the products.
        /// </summary>
        void FinishPurchase();
    }
}
