/*
 * Default purchase handler contract: supplies an Android public key, validates SKUs and receives
 * completed results.
 */
namespace GoogleMobileAds.Api
{
    public interface IDefaultInAppPurchaseProcessor
    {
        string AndroidPublicKey { get; }
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);
        bool IsValidPurchase(string sku);
    }
}
