/*
 * Supplies the banner ad client; this factory always builds the Android client and passes the
 * listener to it.
 */
namespace GoogleMobileAds
{
    using UnityEngine;
    using GoogleMobileAds.Common;

    internal class GoogleMobileAdsClientFactory
    {
        internal static IGoogleMobileAdsBannerClient GetGoogleMobileAdsBannerClient(IAdListener listener)
        {
            return new GoogleMobileAds.Android.AndroidBannerClient(listener);
        }
    }
}
