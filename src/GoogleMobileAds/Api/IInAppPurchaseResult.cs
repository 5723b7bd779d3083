namespace GoogleMobileAds.Api
{
    /// <summary>
    /// A mediator class that capsulates results.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        void FinishPurchase();
        string ProductId { get; }
    }
}
