/*
 * Managed binding for the Java class AsyncHttpResponseHandler, with no members of its own.
 * ThresholdClass and ThresholdType tell the binding runtime which Java class and managed type this
 * wrapper stands for. The class reference is resolved by name and cached in java_class_handle.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Com.Renvario.Network.Asynchttpclient {
	[global::Android.Runtime.Register ("com/renvario/network/asynchttpclient/AsyncHttpResponseHandler", DoNotGenerateAcw=true)]
	public class AsyncHttpResponseHandler : global::Java.Lang.Object {
		internal static new IntPtr java_class_handle;

		internal static new IntPtr class_ref {
			get {
				return global::Android.Runtime.JNIEnv.FindClass ("com/renvario/network/asynchttpclient/AsyncHttpResponseHandler", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (AsyncHttpResponseHandler); }
		}

		/// <summary>
		/// Only wraps an existing Java object and adds no construction of its own.
		/// </summary>
		protected AsyncHttpResponseHandler (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : 
				base (javaReference, transfer)
		{
		}
	}
}
