/*
 * An IInterface contract whose one call exchanges a request Bundle for a reply Bundle.
 */
namespace com.android.vending.billing
{
    using Android.OS;
    using Android.Runtime;

    internal interface IMarketBillingService : IInterface
    {
        Bundle SendBillingRequest(Bundle bundle);
    }
}
