// Stands in for Xamarin.Android's Android.Content.BroadcastReceiver.
using System;
using Android.Runtime;

namespace Android.Content
{
	/// <summary>
	/// Unlike Xamarin's class, constructing a receiver creates no Java peer.
	/// </summary>
	public abstract class BroadcastReceiver : Java.Lang.Object
	{
		protected BroadcastReceiver()
		{
		}

		protected BroadcastReceiver(IntPtr javaReference, JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{
		}

		public abstract void OnReceive(Context context, Intent intent);
	}
}
