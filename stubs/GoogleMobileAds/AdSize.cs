// Stand-in for the Google Mobile Ads SDK's AdSize (GoogleMobileAds.Api): the two banner sizes the game picks from.
namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
        public static readonly AdSize SmartBanner = new AdSize();

        private AdSize()
        {
        }
    }
}
