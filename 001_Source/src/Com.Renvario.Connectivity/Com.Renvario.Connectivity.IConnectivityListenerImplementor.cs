/*
 * Implements the Java connectivity listener on the managed side. The constructor creates the Java
 * peer through its no-argument constructor and takes over the returned local reference. Each Java
 * onConnectivityChanged call is wrapped in a ConnectivityEventArgs and raised on Handler with the
 * stored sender.
 */
using System;
using Android.Runtime;

namespace Com.Renvario.Connectivity {
	[global::Android.Runtime.Register ("mono/com/renvario/connectivity/ConnectivityListenerImplementor")]
	sealed class IConnectivityListenerImplementor : global::Java.Lang.Object, global::Com.Renvario.Connectivity.IConnectivityListener {

		object sender;

		public IConnectivityListenerImplementor (object sender)
			: base (
				global::Android.Runtime.JNIEnv.CreateInstance ("mono/com/renvario/connectivity/ConnectivityListenerImplementor", "()V", new JValue [0]),
				global::Android.Runtime.JniHandleOwnership.TransferLocalRef)
		{
			this.sender = sender;
		}

		public EventHandler<global::Com.Renvario.Connectivity.ConnectivityEventArgs> Handler;

		public void OnConnectivityChanged (global::Com.Renvario.Connectivity.ConnectivityTracker p0, bool p1)
		{
			if (Handler != null)
				Handler (sender, new global::Com.Renvario.Connectivity.ConnectivityEventArgs (p0, p1));
		}

		/// <summary>
		/// Returns true when no delegate is attached; value itself must not be null.
		/// </summary>
		internal static bool __IsEmpty (IConnectivityListenerImplementor value)
		{
			return value.Handler == null;
		}
	}
}
