// Stands in for the Google Play Store's in-app billing service (IInAppBillingService, API 3), which apps bind with the
// action "com.android.vending.billing.InAppBillingService.BIND". It answers the AIDL transactions through the in-memory
// Parcel: billing is supported, no product details are set up, nothing is owned, and a buy intent ends with the
// purchase not made (cancelled). Only a test's own call to MarkPurchasePaid adds a paid purchase, owned until consumed.
using System;
using System.Collections.Generic;
using System.Text.Json;
using Android.App;
using Android.Content;
using Android.OS;

namespace GooglePlay.Billing
{
	[Service]
	[IntentFilter(new[] { "com.android.vending.billing.InAppBillingService.BIND" })]
	public class InAppBillingService : Service
	{
		const string DESCRIPTOR = "com.android.vending.billing.IInAppBillingService";

		// transaction codes of IInAppBillingService.aidl
		const int TRANSACTION_isBillingSupported = 1;
		const int TRANSACTION_getSkuDetails = 2;
		const int TRANSACTION_getBuyIntent = 3;
		const int TRANSACTION_getPurchases = 4;
		const int TRANSACTION_consumePurchase = 5;

		const int BILLING_RESPONSE_RESULT_OK = 0;
		const int BILLING_RESPONSE_RESULT_USER_CANCELED = 1;
		const int BILLING_RESPONSE_RESULT_BILLING_UNAVAILABLE = 3;
		const int BILLING_RESPONSE_RESULT_ITEM_NOT_OWNED = 8;

		// paid, not yet consumed purchases: purchase token -> purchase data (JSON)
		static readonly Dictionary<string, string> s_purchases = new Dictionary<string, string>();

		public override IBinder OnBind(Intent intent)
		{
			return new BillingBinder();
		}

		// For tests only: the user has paid for the product; the purchase is owned until the app consumes it.
		// Gives the purchase token.
		public static string MarkPurchasePaid(string sku, string developerPayload)
		{
			string token = Guid.NewGuid().ToString("N");
			string data = JsonSerializer.Serialize(new Dictionary<string, object>
			{
				["orderId"] = "GPA." + token,
				["productId"] = sku,
				["purchaseTime"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
				["purchaseState"] = 0,
				["developerPayload"] = developerPayload,
				["purchaseToken"] = token,
			});
			lock (s_purchases)
				s_purchases[token] = data;
			return token;
		}

		sealed class BillingBinder : Binder
		{
			protected override bool OnTransact(int code, Parcel data, Parcel reply, TransactionFlags flags)
			{
				if (code < TRANSACTION_isBillingSupported || code > TRANSACTION_consumePurchase)
					return base.OnTransact(code, data, reply, flags);

				data.EnforceInterface(DESCRIPTOR);
				int apiVersion = data.ReadInt();
				data.ReadString(); // package name
				reply.WriteNoException();

				switch (code)
				{
					case TRANSACTION_isBillingSupported:
						data.ReadString(); // item type
						reply.WriteInt(apiVersion == 3 ? BILLING_RESPONSE_RESULT_OK : BILLING_RESPONSE_RESULT_BILLING_UNAVAILABLE);
						break;

					case TRANSACTION_getSkuDetails:
					{
						data.ReadString(); // item type
						data.ReadBundle(); // ITEM_ID_LIST: none of them is set up in this store
						Bundle result = Response(BILLING_RESPONSE_RESULT_OK);
						result.PutStringArrayList("DETAILS_LIST", new List<string>());
						reply.WriteBundle(result);
						break;
					}

					case TRANSACTION_getBuyIntent:
					{
						data.ReadString(); // sku
						data.ReadString(); // item type
						data.ReadString(); // developer payload
						Bundle result = Response(BILLING_RESPONSE_RESULT_OK);
						// the purchase screen: the user leaves it without paying
						result.PutParcelable("BUY_INTENT", new PendingIntent(resultData =>
						{
							resultData.PutExtra("RESPONSE_CODE", BILLING_RESPONSE_RESULT_USER_CANCELED);
							return Result.Canceled;
						}));
						reply.WriteBundle(result);
						break;
					}

					case TRANSACTION_getPurchases:
					{
						data.ReadString(); // item type
						data.ReadString(); // continuation token
						Bundle result = Response(BILLING_RESPONSE_RESULT_OK);
						List<string> items = new List<string>(), purchases = new List<string>(), signatures = new List<string>();
						lock (s_purchases)
						{
							foreach (string purchase in s_purchases.Values)
							{
								items.Add(JsonDocument.Parse(purchase).RootElement.GetProperty("productId").GetString());
								purchases.Add(purchase);
								signatures.Add(""); // no signing key in this store
							}
						}
						result.PutStringArrayList("INAPP_PURCHASE_ITEM_LIST", items);
						result.PutStringArrayList("INAPP_PURCHASE_DATA_LIST", purchases);
						result.PutStringArrayList("INAPP_DATA_SIGNATURE_LIST", signatures);
						reply.WriteBundle(result);
						break;
					}

					case TRANSACTION_consumePurchase:
					{
						string token = data.ReadString();
						bool owned;
						lock (s_purchases)
							owned = token != null && s_purchases.Remove(token);
						reply.WriteInt(owned ? BILLING_RESPONSE_RESULT_OK : BILLING_RESPONSE_RESULT_ITEM_NOT_OWNED);
						break;
					}
				}
				return true;
			}

			static Bundle Response(int responseCode)
			{
				Bundle result = new Bundle();
				result.PutInt("RESPONSE_CODE", responseCode);
				return result;
			}
		}
	}
}
