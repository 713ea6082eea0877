namespace GoogleMobileAds.Api
{
    // Represents in-app purchase signing and verification resolutions.
    public enum PurchaseResolutionType
    {
        /// <summary>
        /// Passed to ICustomInAppPurchase.RecordResolution to report how processing of that
        /// purchase ended.
        /// </summary>
        Failure,
        Success,
        Cancelled,
        /// <summary>
        /// Kept apart from Failure, so a bad product ID can be reported separately from other
        /// errors.
        /// </summary>
        InvalidProduct
    }

    // A custom processor for in-app purchase signing and verification resolutions.
    // This processor can be used to implement custom signing and server side verification.
    public interface ICustomInAppPurchaseProcessor
    {
        // Triggered when the app wants to notify the processor of an in-app purchase.
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }

    // Represents a custom in-app purchase.
    public interface ICustomInAppPurchase
    {
        // Gets the product Id of the purchase.
        string ProductId { get; }

        // Record the resolution status after processing the purchase.
        void RecordResolution(PurchaseResolutionType resolution);
    }

    // A processor to validate Google Play in-app purchases on device.
    public interface IDefaultInAppPurchaseProcessor
    {
        // Triggered when an in-app purchase was completed.
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        // Validate and return an in-app purchase before initiating it.
        // Refer to
        // https://github.com/googlesamples/unity-iap/blob/master/Assets/IAP/NonConsumable/InAppPurchaseScript.cs
        // for an example.
        bool IsValidPurchase(string sku);

        // Gets the public key used to verify purchases.
        // Returns empty string if purchase verification is disabled.
        string AndroidPublicKey { get; }
    }

    // Represents the result of an in-app purchase.
    public interface IInAppPurchaseResult
    {
        // Gets the product Id of the purchase.
        string ProductId { get; }

        // Consume a product purchase. Must be called after processing the purchase.
        void FinishPurchase();
    }
}
