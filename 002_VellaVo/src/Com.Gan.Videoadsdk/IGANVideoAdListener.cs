/*
 * A binding interface that maps a Java listener's callbacks onto C# methods for a video ad
 * component. Each Register attribute gives the Java method name, its JNI signature and the handler
 * getter on the invoker type used to route calls. The callbacks report setup finishing or failing,
 * prefetching completing, an ad being unavailable, about to show, hidden or clicked, and a tracked
 * event.
 */
using System;
using Android.Runtime;

namespace Com.Gan.Videoadsdk {
	/// <summary>
	/// Links the interface to the Java interface name and names the invoker type that wraps
	/// Java-side instances.
	/// </summary>
	[global::Android.Runtime.Register ("com/gan/videoadsdk/GANVideoAdListener", "", "Com.Gan.Videoadsdk.IGANVideoAdListenerInvoker")]
	public interface IGANVideoAdListener : IJavaObject, IDisposable
	{
		[Register ("onAdvertisingClicked", "()V", "GetOnAdvertisingClickedHandler:Com.Gan.Videoadsdk.IGANVideoAdListenerInvoker, VellaVo")]
		void OnAdvertisingClicked ();

		[Register ("onAdvertisingDidHide", "()V", "GetOnAdvertisingDidHideHandler:Com.Gan.Videoadsdk.IGANVideoAdListenerInvoker, VellaVo")]
		void OnAdvertisingDidHide ();

		/// <summary>
		/// The only callback with an argument: the signature means one java.lang.String and a void
		/// return.
		/// </summary>
		[Register ("onAdvertisingEventTracked", "(Ljava/lang/String;)V", "GetOnAdvertisingEventTracked_Ljava_lang_String_Handler:Com.Gan.Videoadsdk.IGANVideoAdListenerInvoker, VellaVo")]
		void OnAdvertisingEventTracked (string p0);

		[Register ("onAdvertisingNotAvailable", "()V", "GetOnAdvertisingNotAvailableHandler:Com.Gan.Videoadsdk.IGANVideoAdListenerInvoker, VellaVo")]
		void OnAdvertisingNotAvailable ();

		[Register ("onAdvertisingPrefetchingDidComplete", "()V", "GetOnAdvertisingPrefetchingDidCompleteHandler:Com.Gan.Videoadsdk.IGANVideoAdListenerInvoker, VellaVo")]
		void OnAdvertisingPrefetchingDidComplete ();

		[Register ("onAdvertisingSetupFailed", "()V", "GetOnAdvertisingSetupFailedHandler:Com.Gan.Videoadsdk.IGANVideoAdListenerInvoker, VellaVo")]
		void OnAdvertisingSetupFailed ();

		[Register ("onAdvertisingSetupFinished", "()V", "GetOnAdvertisingSetupFinishedHandler:Com.Gan.Videoadsdk.IGANVideoAdListenerInvoker, VellaVo")]
		void OnAdvertisingSetupFinished ();

		[Register ("onAdvertisingWillShow", "()V", "GetOnAdvertisingWillShowHandler:Com.Gan.Videoadsdk.IGANVideoAdListenerInvoker, VellaVo")]
		void OnAdvertisingWillShow ();

	}
}
