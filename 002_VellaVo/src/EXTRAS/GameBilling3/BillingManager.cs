/*
 * Runs in-app purchases for the app through a static wrapper around a Billing3.BillingService.
 * Initialize binds the service to an activity and relays its connection event. BuyProductInApp
 * opens the store's buy dialog, tagging the purchase with a payload of server ID and user ID.
 * OnActivityResult and ProcessAllPendingPurchases both hand purchases to ProcessPendingPurchase,
 * which checks the payload, sends the purchase JSON and signature to the server, posts
 * notifications and consumes the purchase depending on the server's result codes. Until Initialize
 * runs, the methods that check the service return false or null or do nothing.
 */
using Android.App;
using Android.Content;
using Android.Util;
using System;
using System.Collections.Generic;

using ServerCall;
using VellaVo;

namespace GameBilling3
{
    static class BillingManager
    {
        /// <summary>
        /// Signature for the relayed event; ServiceConnected is raised from OnServiceConnected when
        /// the billing service reports its connection.
        /// </summary>
        public delegate void ServiceConnectedHandler();
        public static event ServiceConnectedHandler ServiceConnected;
        /// <summary>
        /// Codes the server returns in each product entry's success field; they are compared as
        /// ints, so the declared order fixes their values at 0 to 3.
        /// </summary>
        enum EBuyProductResult
        {
            PURCHASE_FAILED = 0,
            PURCHASE_OK,
            CANCEL_OK,
            PURCHASE_HANDLED,
        }
        /// <summary>
        /// Request code for each buy dialog, incremented before every launch; OnActivityResult does
        /// not compare it.
        /// </summary>
        static int mCurrentRequestId = 0;

        /// <summary>
        /// Set by Initialize and shared by every method; a null here is how the guarded methods
        /// detect that billing was never initialized.
        /// </summary>
        static Billing3.BillingService s_clBillingService = null;
        static Activity s_clActivity = null;

        /// <summary>
        /// The connection handler is attached before binding so that a connection reported once
        /// binding starts still reaches OnServiceConnected.
        /// </summary>
        public static void Initialize(Activity clActivity)
        {
            s_clBillingService = new Billing3.BillingService();
            s_clBillingService.Context = clActivity;        // service handling
            s_clBillingService.ServiceConnected += new Billing3.BillingService.ServiceConnectedHandler(OnServiceConnected);
            s_clBillingService.BindToInAppBillingService();

            s_clActivity = clActivity;
        }

        /// <summary>
        /// Unbinds only if Initialize ran; the static references are not cleared.
        /// </summary>
        public static void Shutdown()
        {
            if (s_clBillingService != null) 
                s_clBillingService.Unbind();
        }

        public static bool IsBillingSupported()
        { 
            if (s_clBillingService == null)
                return false;

            return s_clBillingService.IsBillingSupported();
        }

        public static IList<string> GetSkuDetails(string[] arSkus)
        {
            if (s_clBillingService != null)
            {
                return s_clBillingService.GetSkuDetails(arSkus);
            }

            return null;
        }

        /// <summary>
        /// Calls the same service check as IsBillingSupported, so both return the same answer.
        /// </summary>
        public static bool IsInAppSupported()
        {
            if (s_clBillingService == null)
                return false;

            return s_clBillingService.IsBillingSupported();
        }

        public static void ProcessAllPendingPurchases()
        {
            if (s_clBillingService != null)
            {
                // The expected payload is built once from the current server ID and user ID and
                // applied to every pending purchase, so purchases tagged for another server or
                // user are skipped.
                string strPayload = GetPayload();
                Billing3.Purchase[] arPurchases = s_clBillingService.GetPurchases();
                if (arPurchases != null)
                {
                    // check all purchases for BillingService and ServerCall
                    foreach (Billing3.Purchase purchase in arPurchases)
                    {
                        ProcessPendingPurchase(purchase, strPayload);
                    }
                }
            }
        }

        public static void ProcessPendingPurchase(Billing3.Purchase pPendingPurchase, string strPayload)
        {
            Android.Util.Log.Info("BillingManager", "Processing Purchase [ {0}, \n {1}, \n  {2} ] ", pPendingPurchase.OrderId,
                pPendingPurchase.OriginalJson, pPendingPurchase.Signature);

            // Only the first two colon-separated parts are compared, e.g. "S1:42:gift" matches
            // "S1:42" but "S1:43" does not.
            if (PayloadsMatching(pPendingPurchase.DeveloperPayload, strPayload))
            {
                // now process the purchase on the server
                ServerCall.PaymentInterface.buy_product pBuyProduct = new ServerCall.PaymentInterface.buy_product(pPendingPurchase.OriginalJson, pPendingPurchase.Signature);
                // On a timeout or failed call the method returns before consuming, so the purchase
                // stays unconsumed and a later ProcessAllPendingPurchases can submit it again.
                if (pBuyProduct.ConnectionTimeOut)
                {
                    VellaVo.NotificationManager.AddNotification(new TimeoutNotification());
                    return;
                }
                else if (pBuyProduct.CallFailed)
                {
                    VellaVo.NotificationManager.AddNotification(new ServerCallFailedNotification());
                    return;
                }

                // inform user
                if (pBuyProduct.arProductData != null)
                {
                    for (int i = 0; i < pBuyProduct.arProductData.Length; ++i)
                    {
                        int iResult = pBuyProduct.arProductData[i].success;
                        // PURCHASE_OK and CANCEL_OK both refresh the user's resources and consume
                        // the purchase; PURCHASE_FAILED only notifies and leaves it unconsumed;
                        // PURCHASE_HANDLED consumes it without a notification; any other code is
                        // ignored.
                        if (iResult == (int)EBuyProductResult.PURCHASE_OK || iResult == (int)EBuyProductResult.CANCEL_OK)
                        {
                            // The SKU is parsed as an int for the notification, so a non-numeric
                            // SKU throws a FormatException here.
                            if (iResult == (int)EBuyProductResult.PURCHASE_OK)
                            {
                                // purchase success
                                VellaVo.NotificationManager.AddNotification(new PurchaseNotification(int.Parse(pPendingPurchase.Sku)));
                            }
                            else if (iResult == (int)EBuyProductResult.CANCEL_OK)
                            {
                                // user aborted the purchase
                                VellaVo.NotificationManager.AddNotification(new PurchaseCancelledNotification());
                            }
                            // refresh list of user products
                            CUser.Instance.UpdateResourcesFromServer(true);

                            // consume the purchases finally
                            s_clBillingService.ConsumePurchase(pPendingPurchase.Token);
                        }
                        else if (iResult == (int)EBuyProductResult.PURCHASE_FAILED)
                        {
                            // purchase failed
                            VellaVo.NotificationManager.AddNotification(new PurchaseFailedNotification());
                        }
                        else if (iResult == (int)EBuyProductResult.PURCHASE_HANDLED)
                        {
                            // purchase received already
                            // consume the purchases finally
                            s_clBillingService.ConsumePurchase(pPendingPurchase.Token);
                        }
                    }
                }
            }
            else
                Android.Util.Log.Info("BillingManager", "Skipping purchase processing as payloads don't match. ({0} != {1})"
                    , strPayload, pPendingPurchase.DeveloperPayload);
        }

        /// <summary>
        /// The payload sent is GetPayload plus the optional suffix. Returns true only when a buy
        /// intent was obtained and launched; the store's answer arrives later through the
        /// activity's result, which must be passed to OnActivityResult.
        /// </summary>
        public static bool BuyProductInApp(string strProductID, string strAdditionalPayload = "" )
        {
            if (s_clBillingService == null)
                return false;

            Android.Util.Log.Info("BillingManager", "BuyProductInApp [ {0}, \n {1} ] ", strProductID, GetPayload() + strAdditionalPayload);

            PendingIntent buyIntent = s_clBillingService.GetBuyIntent(strProductID, GetPayload() + strAdditionalPayload) ;

            Android.Util.Log.Info("BillingManager", "BuyProductInApp GetBuyIntent [ {0} ] ", buyIntent);

            if (buyIntent != null)
            {
                mCurrentRequestId += 1;
                s_clActivity.StartIntentSenderForResult ( buyIntent.IntentSender,
                        mCurrentRequestId, new Intent(), (Android.Content.ActivityFlags)0, (Android.Content.ActivityFlags)0, 0);

                return true;
            }

            return false;
        }

        /// <summary>
        /// A missing or zero RESPONSE_CODE counts as success and any other code as cancellation.
        /// The purchase is rebuilt from the extras and checked against its own payload, so that
        /// check passes whenever the payload has at least two colon-separated parts. Returns false
        /// only when the code shows success but the data or signature extra is missing.
        /// </summary>
        public static bool OnActivityResult(int requestCode, Android.App.Result resultCode, Intent data)
        {
            Android.Util.Log.Info("BillingManager", "OnActivityResult [ {0}, \n {1}, \n  {2} ] ", requestCode, resultCode.ToString(), data.ToString());

            Java.Lang.Object responseCode = data.Extras.Get("RESPONSE_CODE");
            if (responseCode == null || (int)responseCode == 0)
            {
                String purchaseData = data.GetStringExtra("INAPP_PURCHASE_DATA");
                String dataSignature = data.GetStringExtra("INAPP_DATA_SIGNATURE");

                if ( (purchaseData != null) && (dataSignature != null) )
                {
                    Billing3.Purchase pPurchase = new Billing3.Purchase("inapp", purchaseData, dataSignature);
                    ProcessPendingPurchase(pPurchase, pPurchase.DeveloperPayload);

                    return true;
                }
            }
            else
            {
                // the purchase was not made (cancelled in the store's dialog)
                VellaVo.NotificationManager.AddNotification(new PurchaseCancelledNotification());
                return true;
            }

            return false;
        }

        /// <summary>
        /// Joins server ID and user ID with a colon, e.g. server "S1" and user 42 give "S1:42".
        /// </summary>
        static string GetPayload()
        {
            return RPC.ServerID + ":" + CUser.Instance.UserID;
        }

        /// <summary>
        /// Returns false for a null payload or one with fewer than two colon-separated parts;
        /// otherwise compares the first two parts with ordinal string equality and ignores the
        /// rest.
        /// </summary>
        static bool PayloadsMatching(string strPayload1, string strPayload2)
        {
            if (strPayload1 == null || strPayload2 == null)
                return false;

            string[] arPayload1 = strPayload1.Split(':');
            string[] arPayload2 = strPayload2.Split(':');

            if (arPayload1.Length < 2 || arPayload2.Length < 2)
                return false;

            return ( (arPayload1[0] == arPayload2[0]) && (arPayload1[1] == arPayload2[1]) );
        }

        /// <summary>
        /// Forwards the service's connection to subscribers of ServiceConnected and does nothing
        /// when none are attached.
        /// </summary>
        public static void OnServiceConnected() 
        {
            if (ServiceConnected != null)
                ServiceConnected();
        }
    }
}
