using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Enum specifying the types of native ads.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// Custom templates are the only native ad type.
        /// </summary>
        CustomTemplate
    }
}
