/*
 * Implemented to handle each custom in-app purchase passed to ProcessInAppPurchase.
 */
namespace GoogleMobileAds.Api
{
    public interface ICustomInAppPurchaseProcessor
    {
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }
}
