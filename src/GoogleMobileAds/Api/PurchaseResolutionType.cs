namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Enumerated type representing the outcome of an in-app purchase.
    /// </summary>
    public enum PurchaseResolutionType
    {
        /// <summary>
        /// Purchase failed.
        /// </summary>
        Failure,
        /// <summary>
        /// Purchase succeeded.
        /// </summary>
        Success,
        /// <summary>
        /// Purchase was canceled.
        /// </summary>
        Cancelled,
        /// <summary>
        /// Purchase was attempted for an invalid product (invalid product ID, or the product
        /// was not available for purchase on the market).
        /// </summary>
        InvalidProduct
    }
}
