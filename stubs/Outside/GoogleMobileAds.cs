// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api), an ad service that is not rebuilt:
// a banner that can be destroyed and nothing else.
namespace GoogleMobileAds.Api
{
    public class BannerView
    {
        public void Destroy()
        {
        }
    }
}
