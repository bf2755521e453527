namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents an object that handles processing of default in-app purchases.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        /// <summary>
        /// Called when a default in-app purchase has completed.
        /// </summary>
        /// <param name="result">The result of the in-app purchase.</param>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        /// <summary>
        /// Determines whether an SKU (product ID) is valid.
        /// </summary>
        /// <param name="sku">The SKU (product ID) being requested.</param>
        /// <returns>
        /// True if the SKU is valid, otherwise false.
        /// </returns>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// Gets the Android public key for verifying in-app purchases.
        /// </summary>
        string AndroidPublicKey { get; }
    }
}
