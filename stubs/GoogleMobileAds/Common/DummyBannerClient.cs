// Stand-in for the ad plug-in's platform banner client: it holds no ad and prints when the
// banner is shown or hidden.
using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    internal class DummyBannerClient : IGoogleMobileAdsBannerClient
    {
        AdPosition position;

        public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.position = position;
        }

        public void LoadAd(AdRequest request)
        {
        }

        public void ShowBannerView()
        {
            Console.WriteLine("banner: shown at " + position);
        }

        public void HideBannerView()
        {
            Console.WriteLine("banner: hidden");
        }

        public void DestroyBannerView()
        {
        }
    }
}
