using System;
using Android.Runtime;
using Android.Content;
using Android.OS;

namespace com.android.vending.billing
{
    /// <summary>
    /// Hand-generated service stub interface for the IInAppBillingService.aidl
    /// package. This provides the component with the ability to create 
    /// and share access to an interface across the service boundary
    /// </summary>        
    public abstract class InAppBillingServiceStub : Android.OS.Binder,
        com.android.vending.billing.IInAppBillingService
    {
        private const string DESCRIPTOR = "com.android.vending.billing.IInAppBillingService";
        // Keep the transaction codes consistent with the billing service
        private const int TRANSACTION_checkBilling = 1;
        private const int TRANSACTION_getSkuDetails = 2;
        private const int TRANSACTION_getBuyIntent = 3;
        private const int TRANSACTION_getPurchases = 4;
        private const int TRANSACTION_consumePurchase = 5;
                /// <summary>
        /// Sets the shared descriptor and binds the `this` interface
        /// </summary>
        public InAppBillingServiceStub()
        {            
            AttachInterface(this, DESCRIPTOR);
        }
        
        /// <summary>
        /// Returns the local `IInAppBillingService` implementation if the binder
        /// provides one, otherwise a new proxy wrapping the binder
        /// </summary>
        /// <param name="obj">The binder to the service</param>        
        internal static IInAppBillingService AsInterface(Android.OS.IBinder obj)
        {
            if ((obj == null))
            {
                return null;
            }
            Android.OS.IInterface iin = obj.QueryLocalInterface(DESCRIPTOR);
            if (((iin != null) 
                        && (iin is IInAppBillingService)))
            {
                return ((IInAppBillingService)(iin));
            }
            return new InAppBillingServiceStub.Proxy(obj);
        }

        /// <summary>
        /// Returns this instance as an IBinder
        /// </summary>
        /// <returns>This instance</returns>
        public Android.OS.IBinder AsBinder()
        {
            return this;
        }
                        
        /// <summary>
        /// Declares the abstract method for checkBilling
        /// </summary>
        /// <param name="iApiVersion">The API version as an int</param>
        /// <param name="strPackageName">The package name as a string</param>
        /// <returns>0 is ok, -1 is not supported</returns>
        public abstract int IsBillingSupported(int iApiVersion, string strPackageName, string strType);

        /// <summary>
        /// Declares the abstract method for getSkuDetails
        /// </summary>
        /// <param name="iApiVersion">The API version as an int</param>
        /// <param name="strPackageName">The package name as a string</param>
        /// <param name="strType">The type either "inapp" or "subs"</param>
        /// <param name="clSkus">The Bundle containing the string list of of SKU's that have been requested</param>
        /// <returns>Bundle containing the returned list of the details about each SKU</returns>
        public abstract Android.OS.Bundle GetSkuDetails(int iApiVersion, string strPackageName, string strType, Android.OS.Bundle clSkus);

        /// <summary>
        /// Declares the abstract method for getBuyIntent
        /// </summary>
        /// <param name="iApiVersion">The API version as an int</param>
        /// <param name="strPackageName">The package name as a string</param>
        /// <param name="strSku">The SKU of the product that you would like to buy as a string</param>
        /// <param name="strType">The type either "inapp" or "subs"</param>
        /// <param name="strDeveloperPayload">Optional developer specific payload used to identify the request</param>
        /// <returns>Bundle containing attaching to the buy intent</returns>
        public abstract Android.OS.Bundle GetBuyIntent(int iApiVersion, string strPackageName, string strSku, string strType, string strDeveloperPayload);

        /// <summary>
        /// Declares the abstract method for getPurchases
        /// </summary>
        /// <param name="iApiVersion">The API version as an int</param>
        /// <param name="strPackageName">The package name as a string</param>
        /// <param name="strType">The type either "inapp" or "subs"</param>
        /// <param name="strContinuationToken">Supports results of several theousands for inventories</param>
        /// <returns>Bundle containing the purchase inventory</returns>
        public abstract Android.OS.Bundle GetPurchases(int iApiVersion, string strPackageName, string strType, string strContinuationToken);

        /// <summary>
        /// Declares the abstract meth consumePurchase
        /// </summary>
        /// <param name="iApiVersion">The API version as an int</param>
        /// <param name="strPackageName">The package name as a string</param>
        /// <param name="strPurchaseToken">Identifiers the purchase to be consumed</param>
        /// <returns>0 for success (BILLING_RESPONSE_RESULT_OK)</returns>
        public abstract int ConsumePurchase(int iApiVersion, string strPackageName, string strPurchaseToken);
        
        /// <summary>
        /// Defines the class which acts as a proxy to the remote billing
        /// service, marshalling each call through the remote binder
        /// </summary>
        private class Proxy : Java.Lang.Object, com.android.vending.billing.IInAppBillingService
        {                           
            /// <summary>
            /// Defines the remote IBinder the calls are transacted on
            /// </summary>
            private Android.OS.IBinder mRemote;
            
            /// <summary>
            /// Constructor which sets the remote ptr
            /// </summary>
            public Proxy(Android.OS.IBinder remote)
            {
                mRemote = remote;
            }

            /// <summary>
            /// Return the remote binder
            /// </summary>
            /// <returns>`mRemote`</returns>
            public Android.OS.IBinder AsBinder()
            {
                return mRemote;
            }

            /// <summary>
            /// Retrieves the descriptor (token)
            /// </summary>
            /// <returns>`DESCRIPTOR` the string descriptor/token</returns>
            public string GetInterfaceDescriptor()
            {
                return DESCRIPTOR;
            }

            /// <summary>
            /// Defines the command proxy implementation 
            /// </summary>
            public int IsBillingSupported(int iApiVersion, string strPackageName, string strType)
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                System.Int32 _result;
                try
                {
                    _data.WriteInterfaceToken(DESCRIPTOR);           
                    _data.WriteInt(iApiVersion);
                    _data.WriteString(strPackageName);
                    _data.WriteString(strType);                    
                    mRemote.Transact(TRANSACTION_checkBilling, _data, _reply, Android.OS.TransactionFlags.None);
                    _reply.ReadException();
                    _result = _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Defines the command proxy implementation 
            /// </summary>
            public Android.OS.Bundle GetSkuDetails(int iApiVersion, string strPackageName, string strType, Android.OS.Bundle clSkus)
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                Android.OS.Bundle _result = null;
                try
                {
                    _data.WriteInterfaceToken(DESCRIPTOR);
                    _data.WriteInt(iApiVersion);
                    _data.WriteString(strPackageName);
                    _data.WriteString(strType);
                    if ((clSkus != null))
                    {
                        _data.WriteInt(1);
                        clSkus.WriteToParcel(_data, Android.OS.ParcelableWriteFlags.None);
                    }
                    else
                    {
                        _data.WriteInt(0);
                    }                                      
                    mRemote.Transact(TRANSACTION_getSkuDetails, _data, _reply, Android.OS.TransactionFlags.None);
                    _reply.ReadException();
                    if ((_reply.ReadInt() != 0))
                    {
                        _result = Android.OS.Bundle.Creator.CreateFromParcel(_reply) as Android.OS.Bundle;
                    }
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;                   
            }

            /// <summary>
            /// Defines the command proxy implementation 
            /// </summary>
            public Android.OS.Bundle GetBuyIntent(int iApiVersion, string strPackageName, string strSku, string strType, string strDeveloperPayload)
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                Android.OS.Bundle _result = null;
                try
                {
                    _data.WriteInterfaceToken(DESCRIPTOR);
                    _data.WriteInt(iApiVersion);
                    _data.WriteString(strPackageName);
                    _data.WriteString(strSku);
                    _data.WriteString(strType);
                    _data.WriteString(strDeveloperPayload);
                    mRemote.Transact(TRANSACTION_getBuyIntent, _data, _reply, Android.OS.TransactionFlags.None);
                    _reply.ReadException();
                    if ((_reply.ReadInt() != 0))
                    {
                        _result = Android.OS.Bundle.Creator.CreateFromParcel(_reply) as Android.OS.Bundle;
                    }
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Defines the command proxy implementation 
            /// </summary>
            public Android.OS.Bundle GetPurchases(int iApiVersion, string strPackageName, string strType, string strContinuationToken)
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                Android.OS.Bundle _result = null;
                try
                {
                    _data.WriteInterfaceToken(DESCRIPTOR);
                    _data.WriteInt(iApiVersion);
                    _data.WriteString(strPackageName);
                    _data.WriteString(strType);
                    _data.WriteString(strContinuationToken);
                    mRemote.Transact(TRANSACTION_getPurchases, _data, _reply, Android.OS.TransactionFlags.None);
                    _reply.ReadException();
                    if ((_reply.ReadInt() != 0))
                    {
                        _result = Android.OS.Bundle.Creator.CreateFromParcel(_reply) as Android.OS.Bundle;
                    }
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Defines the command proxy implementation 
            /// </summary>
            public int ConsumePurchase(int iApiVersion, string strPackageName, string strPurchaseToken)
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                System.Int32 _result;
                try
                {
                    _data.WriteInterfaceToken(DESCRIPTOR);
                    _data.WriteInt(iApiVersion);
                    _data.WriteString(strPackageName);
                    _data.WriteString(strPurchaseToken);
                    mRemote.Transact(TRANSACTION_consumePurchase, _data, _reply, Android.OS.TransactionFlags.None);
                    _reply.ReadException();
                    _result = _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }
        }                        
    }
}
