/*
 * Talks to the Google Play in-app billing service, version 3, through its bound AIDL interface,
 * always for one-time "inapp" items. Context must be set first, then BindToInAppBillingService;
 * the connection arrives later in OnServiceConnected, which stores the interface and raises
 * ServiceConnected. The query methods pass the API version and the app's package name, check the
 * returned RESPONSE_CODE and return null for any code other than OK.
 */
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;

using com.android.vending.billing;

namespace Billing3
{
    // Client of Google Play's in-app billing service (API 3) over its AIDL interface IInAppBillingService.
    class BillingService : Java.Lang.Object, IServiceConnection
    {
        public delegate void ServiceConnectedHandler();
        /// <summary>
        /// Raised after m_clService is set, so handlers can call the query methods right away.
        /// </summary>
        public event ServiceConnectedHandler ServiceConnected;

        const int API_VERSION = 3;
        const string ITEM_TYPE_INAPP = "inapp";
        const int BILLING_RESPONSE_RESULT_OK = 0;

        /// <summary>
        /// Used for binding and as the source of the package name in every request.
        /// </summary>
        Context m_clContext;
        IInAppBillingService m_clService;

        public Context Context
        {
            set
            {
                m_clContext = value;
            }
        }

        public void BindToInAppBillingService()
        {
            Intent clServiceIntent = new Intent("com.android.vending.billing.InAppBillingService.BIND");
            // Setting the package makes the intent resolve only to the Play Store app.
            clServiceIntent.SetPackage("com.android.vending");
            // AutoCreate creates the service if it is not running; the result arrives
            // asynchronously through the IServiceConnection callbacks.
            m_clContext.BindService(clServiceIntent, this, Bind.AutoCreate);
        }

        public void Unbind()
        {
            m_clContext.UnbindService(this);
        }

        public void OnServiceConnected(ComponentName clName, IBinder clService)
        {
            // Turns the raw binder into a typed proxy for the billing calls.
            m_clService = InAppBillingServiceStub.AsInterface(clService);

            if (ServiceConnected != null)
                ServiceConnected();
        }

        public void OnServiceDisconnected(ComponentName clName)
        {
            // After a disconnect, IsBillingSupported returns false and GetPurchases and
            // GetBuyIntent return null until a new connection.
            m_clService = null;
        }

        public bool IsBillingSupported()
        {
            if (m_clService == null)
                return false;

            return m_clService.IsBillingSupported(API_VERSION, m_clContext.PackageName, ITEM_TYPE_INAPP) == BILLING_RESPONSE_RESULT_OK;
        }

        public IList<string> GetSkuDetails(string[] arSkus)
        {
            Bundle clQuerySkus = new Bundle();
            // The product ids are passed under the key ITEM_ID_LIST; the service answers with
            // DETAILS_LIST.
            clQuerySkus.PutStringArrayList("ITEM_ID_LIST", arSkus);

            Bundle clSkuDetails = m_clService.GetSkuDetails(API_VERSION, m_clContext.PackageName, ITEM_TYPE_INAPP, clQuerySkus);
            if (clSkuDetails.GetInt("RESPONSE_CODE") != BILLING_RESPONSE_RESULT_OK)
                return null;

            return clSkuDetails.GetStringArrayList("DETAILS_LIST");
        }

        public Purchase[] GetPurchases()
        {
            if (m_clService == null)
                return null;

            Bundle clOwnedItems = m_clService.GetPurchases(API_VERSION, m_clContext.PackageName, ITEM_TYPE_INAPP, null);
            if (clOwnedItems.GetInt("RESPONSE_CODE") != BILLING_RESPONSE_RESULT_OK)
                return null;

            IList<string> lPurchaseData = clOwnedItems.GetStringArrayList("INAPP_PURCHASE_DATA_LIST");
            // Data and signatures are parallel lists, matched by index.
            IList<string> lSignatures = clOwnedItems.GetStringArrayList("INAPP_DATA_SIGNATURE_LIST");

            Purchase[] arPurchases = new Purchase[lPurchaseData.Count];
            for (int i = 0; i < arPurchases.Length; ++i)
            {
                arPurchases[i] = new Purchase(ITEM_TYPE_INAPP, lPurchaseData[i], lSignatures[i]);
            }
            return arPurchases;
        }

        public void ConsumePurchase(string strToken)
        {
            // Consuming the purchase by its token lets an in-app item be bought again.
            m_clService.ConsumePurchase(API_VERSION, m_clContext.PackageName, strToken);
        }

        public PendingIntent GetBuyIntent(string strSku, string strPayload)
        {
            if (m_clService == null)
                return null;

            Bundle clBuyIntent = m_clService.GetBuyIntent(API_VERSION, m_clContext.PackageName, strSku, ITEM_TYPE_INAPP, strPayload);
            if (clBuyIntent.GetInt("RESPONSE_CODE") != BILLING_RESPONSE_RESULT_OK)
                return null;

            // The PendingIntent starts the purchase flow; the as cast yields null if the parcel is
            // of another type.
            return clBuyIntent.GetParcelable("BUY_INTENT") as PendingIntent;
        }
    }
}
