/*
 * Turns Java listener callbacks into .NET events. The implementor creates its own Java instance.
 * Each callback method forwards to the matching EventHandler field and passes the stored sender.
 * The event-tracked callback wraps its string argument in AdvertisingEventTrackedEventArgs.
 * __IsEmpty reports whether any handler is still attached.
 */
using System;
using Android.Runtime;

namespace Com.Gan.Videoadsdk {
	/// <summary>
	/// Event data for the event-tracked callback. It carries the single string argument p0
	/// unchanged, and P0 exposes it read-only because the field is set only in the constructor.
	/// </summary>
	public class AdvertisingEventTrackedEventArgs : global::System.EventArgs {
		public AdvertisingEventTrackedEventArgs (string p0)
		{
			this.p0 = p0;
		}

		string p0;
		public string P0 {
			get { return p0; }
		}
	}

	[global::Android.Runtime.Register ("mono/com/gan/videoadsdk/GANVideoAdListenerImplementor")]
	internal sealed class IGANVideoAdListenerImplementor : global::Java.Lang.Object, global::Com.Gan.Videoadsdk.IGANVideoAdListener {

		/// <summary>
		/// Passed as the sender to every handler. It is fixed at construction, so all events from
		/// one instance report the same source.
		/// </summary>
		object sender;

		public global::System.EventHandler OnAdvertisingClickedHandler;
		public global::System.EventHandler OnAdvertisingDidHideHandler;
		public global::System.EventHandler<Com.Gan.Videoadsdk.AdvertisingEventTrackedEventArgs> OnAdvertisingEventTrackedHandler;
		public global::System.EventHandler OnAdvertisingNotAvailableHandler;
		public global::System.EventHandler OnAdvertisingPrefetchingDidCompleteHandler;
		public global::System.EventHandler OnAdvertisingSetupFailedHandler;
		public global::System.EventHandler OnAdvertisingSetupFinishedHandler;
		public global::System.EventHandler OnAdvertisingWillShowHandler;

		/// <summary>
		/// True only when all eight handler fields are null, that is, when no subscriber remains on
		/// this instance.
		/// </summary>
		internal static bool __IsEmpty (IGANVideoAdListenerImplementor value)
		{
			return value.OnAdvertisingClickedHandler == null && value.OnAdvertisingDidHideHandler == null && value.OnAdvertisingEventTrackedHandler == null && value.OnAdvertisingNotAvailableHandler == null && value.OnAdvertisingPrefetchingDidCompleteHandler == null && value.OnAdvertisingSetupFailedHandler == null && value.OnAdvertisingSetupFinishedHandler == null && value.OnAdvertisingWillShowHandler == null;
		}

		/// <summary>
		/// Creates the Java instance through its no-argument constructor "()V". TransferLocalRef
		/// hands the returned local reference to this wrapper, so the wrapper owns it rather than
		/// the caller.
		/// </summary>
		public IGANVideoAdListenerImplementor (object sender)
			: base (
				global::Android.Runtime.JNIEnv.CreateInstance ("mono/com/gan/videoadsdk/GANVideoAdListenerImplementor", "()V"), 
				JniHandleOwnership.TransferLocalRef)
		{
			this.sender = sender;
		}

		public void OnAdvertisingClicked ()
		{
			// The field is copied to a local before the null check. A handler removed on another
			// thread between the check and the call then cannot cause a NullReferenceException.
			// The other callbacks use the same pattern.
			var __h = OnAdvertisingClickedHandler;
			if (__h != null)
				__h (sender, new System.EventArgs ());
		}

		public void OnAdvertisingDidHide ()
		{
			var __h = OnAdvertisingDidHideHandler;
			if (__h != null)
				__h (sender, new System.EventArgs ());
		}

		/// <summary>
		/// A null p0 goes into the event args unchanged.
		/// </summary>
		public void OnAdvertisingEventTracked (string p0)
		{
			var __h = OnAdvertisingEventTrackedHandler;
			if (__h != null)
				__h (sender, new Com.Gan.Videoadsdk.AdvertisingEventTrackedEventArgs (p0));
		}

		public void OnAdvertisingNotAvailable ()
		{
			var __h = OnAdvertisingNotAvailableHandler;
			if (__h != null)
				__h (sender, new System.EventArgs ());
		}

		public void OnAdvertisingPrefetchingDidComplete ()
		{
			var __h = OnAdvertisingPrefetchingDidCompleteHandler;
			if (__h != null)
				__h (sender, new System.EventArgs ());
		}

		public void OnAdvertisingSetupFailed ()
		{
			var __h = OnAdvertisingSetupFailedHandler;
			if (__h != null)
				__h (sender, new System.EventArgs ());
		}

		public void OnAdvertisingSetupFinished ()
		{
			var __h = OnAdvertisingSetupFinishedHandler;
			if (__h != null)
				__h (sender, new System.EventArgs ());
		}

		public void OnAdvertisingWillShow ()
		{
			var __h = OnAdvertisingWillShowHandler;
			if (__h != null)
				__h (sender, new System.EventArgs ());
		}
	}
}
