/*
 * Screen anchors for ad placement, numbered from Top at 0 to BottomRight at 5.
 */
namespace GoogleMobileAds.Api
{

    public enum AdPosition
    {
        Top = 0,
        Bottom = 1,
        TopLeft = 2,
        TopRight = 3,
        BottomLeft = 4,
        BottomRight = 5
    }
}
