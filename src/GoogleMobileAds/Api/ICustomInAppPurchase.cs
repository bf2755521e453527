namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents a custom in-app purchase from within the SDK.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// Gets the product ID of the in-app purchase.
        /// </summary>
        string ProductId { get; }

        /// <summary>
        /// Records the resolution of a custom in-app purchase.
        /// </summary>
        /// <param name="resolution">The resolution of the custom in-app purchase.</param>
        void RecordResolution(PurchaseResolutionType resolution);
    }
}
