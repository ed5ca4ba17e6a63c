using System;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The game implements this. IsValidPurchase gates whether loading continues, and each finished
    /// purchase must be closed through its result before the next consumable one can start.
    /// </summary>
    public interface IInAppPurchaseHandler
    {
        /// <summary>
        /// Called when the user purchases a consumable item through Google Play.
        /// You should call IInAppPurchaseResult's FinishPurchase when your game unlocks
        /// the item. The FinishPurchase method allows the user to purchase another item.
        /// Until FinishPurchase is called, no other purchases can occur. FinishPurchase is
        /// safe to call on the main Unity thread.
        /// </summary>
        /// <param name="result">The purchase result.</param>
        void OnInAppPurchaseFinished(IInAppPurchaseResult result);
        
        /// <summary>
        /// Indicates if the in-app purchase is valid.
        /// </summary>
        /// <returns><c>true</c>if the the in-app purchase is valid and ad can continue
        /// loading, otherwise returns <c>false</c>.</returns>
        /// <param name="sku">The product identifier of the in-app purchase.</param>
        bool IsValidPurchase(string sku);
        
        /// <summary>
        /// Set this to the public key (base 64 encoded) for your developer account
        /// in the Google Play Developer Console.
        /// </summary>
        string AndroidPublicKey { get; }
    }
 
    /// <summary>
    /// Passed to OnInAppPurchaseFinished. Use ProductId to pick what to unlock, then call
    /// FinishPurchase exactly when the item has been granted.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Once you finished the consumable item purchase, you should call the result's FinishPurchase 
        /// method. This method will allow the user to purchase consumable item. Until this method be called, 
        /// the user can not do any more purchase for consumable items.
        /// FinishPurchase can be called on non-main unity thread.
        /// </summary>
        void FinishPurchase();

        /// <summary>
        /// Product identifier received from google
        /// </summary>
        string ProductId { get; }
    }
}
