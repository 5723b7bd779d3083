// Stand-in for the ad plug-in's AdSize: only the banner size the game asks for.
namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }
}
