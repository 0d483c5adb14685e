/*
 * Enum choosing whether a banner ad is placed at the top or bottom of the screen.
 */
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Top,

        Bottom
    }

}
