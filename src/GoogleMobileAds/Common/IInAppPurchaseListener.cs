/*
 * Declares internal callbacks that report a finished in-app purchase and ask whether a product
 * identifier is a valid purchase.
 */
using UnityEngine;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    internal interface IInAppPurchaseListener
    {
        void FireOnInAppPurchaseFinished (IInAppPurchaseResult result);
        bool FireIsValidPurchase(string sku);
    }
}
