// Stand-in for the Google Mobile Ads Unity plugin: the listener and banner client interfaces and
// the Android banner client, only as src/GoogleMobileAds/GoogleMobileAdsClientFactory.cs names them.
// Nothing in the game calls that factory, so they have no members.
namespace GoogleMobileAds.Common
{
    public interface IAdListener
    {
    }

    public interface IGoogleMobileAdsBannerClient
    {
    }
}

namespace GoogleMobileAds.Android
{
    using GoogleMobileAds.Common;

    public class AndroidBannerClient : IGoogleMobileAdsBannerClient
    {
        public AndroidBannerClient(IAdListener listener)
        {
        }
    }
}
