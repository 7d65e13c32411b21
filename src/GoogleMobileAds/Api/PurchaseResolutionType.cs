/*
 * Outcomes a custom purchase can be resolved with through RecordResolution.
 */
namespace GoogleMobileAds.Api
{

    public enum PurchaseResolutionType
    {
        Failure = 0,
        Success = 1,
        Cancelled = 2,
        InvalidProduct = 3
    }
}
