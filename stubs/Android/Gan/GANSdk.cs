// Stands in for the GAN video ad SDK's Java class com.gan.videoadsdk.GANSdk, which the game calls through JNI (GANManager).
// There are no video ads here: asked to play one, it tells the registered listener that no advertising is available
// (its onAdvertisingNotAvailable, on the UI thread).
using Android.OS;
using Android.Runtime;

namespace Com.Gan.Videoadsdk
{
	[Register("com/gan/videoadsdk/GANSdk")]
	static class GANSdk
	{
		static IJavaObject s_listener;

		// (Activity activity, String publisherId, GANVideoAdListener listener)
		public static void registerWithPublisherID(JValue[] args)
		{
			s_listener = args[2].Object;
		}

		public static void playAdvertising(JValue[] args)
		{
			IJavaObject listener = s_listener;
			if (listener != null)
				MainThread.Post(() => JNIEnv.CallJavaMethod(listener, "onAdvertisingNotAvailable"));
		}
	}
}
