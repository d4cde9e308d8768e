/*
 * Declares an IInterface contract for in-app billing calls; each method takes an API version and
 * package name first, and queries return Bundles.
 */
namespace com.android.vending.billing
{
    using Android.App;
    using Android.Content;
    using Android.OS;
    using Android.Runtime;

    internal interface IInAppBillingService : IInterface
    {
        int IsBillingSupported(int iApiVersion, string strPackageName, string strType);
        Bundle GetSkuDetails(int iApiVersion, string strPackageName, string strType, Bundle clSkus);
        Bundle GetBuyIntent(int iApiVersion, string strPackageName, string strSku, string strType, string strDeveloperPayload);
        Bundle GetPurchases(int iApiVersion, string strPackageName, string strType, string strContinuationToken);
        /// <summary>
        /// Like IsBillingSupported, this returns an int rather than a Bundle, so its only result is
        /// a code.
        /// </summary>
        int ConsumePurchase(int iApiVersion, string strPackageName, string strPurchaseToken);
    }
}
