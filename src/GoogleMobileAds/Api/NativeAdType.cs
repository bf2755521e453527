namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Enum representing different native ad types.
    /// For more information, see: 
    /// https://developers.google.com/admob/android/native-custom-template.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// Custom Native Ad Type
        /// </summary>
        CustomTemplate
    }
}
