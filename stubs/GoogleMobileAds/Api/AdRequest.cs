// Stand-in for the ad plug-in's AdRequest: an empty request; no ad is fetched.
namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
    }
}
