namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Handles the results of in-app purchases.
    /// </summary>
    public interface IInAppPurchaseHandler
    {
        void OnInAppPurchaseFinished(IInAppPurchaseResult result);
        string AndroidPublicKey { get; }
        bool IsValidPurchase(string sku);
    }
}
