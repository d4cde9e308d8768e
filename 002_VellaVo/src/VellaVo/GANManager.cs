/*
 * Drives a Java video ad SDK through raw JNI and relays its callbacks as C# events. Init must run
 * first: it stores the activity, creates the listener, looks up the SDK class and its static
 * method IDs, then registers with the publisher ID and passes the listener, so the SDK reports
 * back through it. The other static methods call through the cached method IDs, and Shutdown
 * releases the class reference. VideoAdSDKListener logs every callback; some also raise the
 * matching event, and setup completion sets AdvertisingSetupFinished.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Java.Lang;
using Com.Gan.Videoadsdk;

namespace VellaVo
{
	/// <summary>
	/// Receives the SDK callbacks; handlers reach its events through GANManager.VideoAdListener.
	/// </summary>
	public class VideoAdSDKListener : Java.Lang.Object, IGANVideoAdListener
	{
		public delegate void PrefetcherProgressEvent( double dProgress );
		
		public event PrefetcherProgressEvent	PrefetcherProgress;
		
		public delegate void AdvertisingNotAvailableEvent();

		public event AdvertisingNotAvailableEvent	AdvertisingNotAvailable;
		
		public delegate void AdvertisingPrefetchDidCompleteEvent();

		public event AdvertisingPrefetchDidCompleteEvent	AdvertisingPrefetchDidComplete;
		
		public delegate void AdvertisingDidHideEvent();

		public event AdvertisingDidHideEvent	AdvertisingDidHide;
		
		public delegate void AdvertisingWillShowEvent();

		public event AdvertisingWillShowEvent	AdvertisingWillShow;
		
		public delegate void AdvertisingFailedToLoadEvent();

		public event AdvertisingFailedToLoadEvent	AdvertisingFailedToLoad;
		
		/// <summary>
		/// Set once setup finishes and never cleared; no event is raised for it, so it can only be
		/// read through AdvertisingSetupFinished.
		/// </summary>
		private bool m_bAvertisingSetupFinished = false;
		
		private const string TAG = "VellaVo";
		
		public bool AdvertisingSetupFinished
		{
			get{ return m_bAvertisingSetupFinished; }
		}
		
		/// <summary>
		/// This overload takes no exception and only logs; the overload taking a Java exception
		/// also raises AdvertisingFailedToLoad.
		/// </summary>
		public void OnAdvertisingFailedToLoad()
		{
			Android.Util.Log.Info(TAG, "information - VideoAdSDKListener.OnAdvertisingFailedToLoad");
		}
		
		/// <summary>
		/// Only logs, so AdvertisingSetupFinished stays false after a failed setup.
		/// </summary>
		public void OnAdvertisingSetupFailed()
		{
			Android.Util.Log.Info(TAG, "information - VideoAdSDKListener.OnAdvertisingSetupFailed");
		}
		
		public void OnAdvertisingSetupFinished()
		{
			Android.Util.Log.Info(TAG, "information - VideoAdSDKListener.OnAdvertisingSetupFinished");
			m_bAvertisingSetupFinished = true;
		}
		
		public void OnAdvertisingClicked()
		{
			Android.Util.Log.Info(TAG, "information - VideoAdSDKListener.OnAdvertisingClicked");
		}
		
		public void OnAdvertisingDidHide()
		{
			Android.Util.Log.Info(TAG, "information - VideoAdSDKListener.OnAdvertisingDidHide");
			// The null check skips raising the event when no handler is attached.
			if( AdvertisingDidHide != null )
			{
				AdvertisingDidHide();
			}
		}
		
		public void OnAdvertisingEventTracked(string strEvent)
		{
			Android.Util.Log.Info(TAG, "information - VideoAdSDKListener.OnAdvertisingEventTracked, Event: {0}", strEvent);
		}
		
		public void OnAdvertisingFailedToLoad( Java.Lang.Exception clException )
		{
			Android.Util.Log.Info(TAG, "information - OnAdvertisingFailedToLoad, Exception: {0}", clException.ToString());
			if( AdvertisingFailedToLoad != null )
			{
				AdvertisingFailedToLoad();
			}
		}
		
		public void OnAdvertisingIsReadyToPlay()
		{
			Android.Util.Log.Info(TAG, "information - VideoAdSDKListener.OnAdvertisingIsReadyToPlay");
		}
		
		public void OnAdvertisingNotAvailable()
		{
			Android.Util.Log.Info(TAG, "information - VideoAdSDKListener.OnAdvertisingNotAvailable");
			if( AdvertisingNotAvailable != null )
			{
				AdvertisingNotAvailable();
			}
		}
		
		public void OnAdvertisingPrefetchingDidComplete()
		{
			Android.Util.Log.Info(TAG, "information - VideoAdSDKListener.OnAdvertisingPrefetchingDidComplete");
			if( AdvertisingPrefetchDidComplete != null )
			{
				AdvertisingPrefetchDidComplete();
			}
		}
		
		public void OnAdvertisingWillShow()
		{
			Android.Util.Log.Info(TAG, "information - VideoAdSDKListener.OnAdvertisingWillShow");
			if( AdvertisingWillShow != null )
			{
				AdvertisingWillShow();
			}
		}
		
		/// <summary>
		/// The progress value goes to PrefetcherProgress handlers unchanged.
		/// </summary>
		public void OnPrefetcherProgress( double dProgress )
		{
			Android.Util.Log.Info(TAG, "information - VideoAdSDKListener.OnPreFetcherProgress , Progress: {0}", dProgress.ToString());
			if( PrefetcherProgress != null )
			{
				PrefetcherProgress( dProgress );
			}
		}
	}
	
	public static class GANManager
	{
		const string GAN_PUBLISHER_ID = "YOUR_GAN_PUBLISHER_ID";
		
		private static VideoAdSDKListener m_clVideoAdSDKListener;
		
		public static VideoAdSDKListener VideoAdListener
		{
			get{ return m_clVideoAdSDKListener; }
		}
		
		/// <summary>
		/// Kept for RegisterWithPublisherID, which hands it to the SDK.
		/// </summary>
		private static Activity m_clActivity;
		
		/// <summary>
		/// The class reference and the static method IDs stay IntPtr.Zero until Init fills them.
		/// </summary>
		private static IntPtr m_clGANSdk;
		private static IntPtr m_metRegisterWithPublisherID;
		private static IntPtr m_metPrefetchAdvertising;
		private static IntPtr m_metPlayAdvertising;
		private static IntPtr m_metClearCache;
		private static IntPtr m_metSetActivityInForeground;
		
		public static void Init( Activity clActivity )
		{
			m_clActivity = clActivity;
			
			m_clVideoAdSDKListener = new VideoAdSDKListener();
			
 			m_clGANSdk = JNIEnv.FindClass("com/gan/videoadsdk/GANSdk");
			// Each JNI signature must match its Java method exactly. This one takes an Activity, a
			// String and the listener; of the others, only setActivityInForeground takes an
			// argument, a boolean.
			m_metRegisterWithPublisherID = JNIEnv.GetStaticMethodID(m_clGANSdk, "registerWithPublisherID", "(Landroid/app/Activity;Ljava/lang/String;Lcom/gan/videoadsdk/GANVideoAdListener;)V");
			m_metPlayAdvertising = JNIEnv.GetStaticMethodID(m_clGANSdk, "playAdvertising", "()V");
			m_metPrefetchAdvertising = JNIEnv.GetStaticMethodID(m_clGANSdk, "startPrefetching", "()V");
			m_metClearCache = JNIEnv.GetStaticMethodID(m_clGANSdk, "clearCache", "()V");
			m_metSetActivityInForeground = JNIEnv.GetStaticMethodID(m_clGANSdk, "setActivityInForeground", "(Z)V");
			
			// Registration comes last because it needs the listener and the method ID set above.
			RegisterWithPublisherID();
		}
		
		public static void PlayAdvertising()
		{
			JNIEnv.CallStaticVoidMethod( m_clGANSdk, m_metPlayAdvertising );
		}
		
		public static void PrefetchAdvertising()
		{
			JNIEnv.CallStaticVoidMethod( m_clGANSdk, m_metPrefetchAdvertising );
		}
		
		public static void ClearCache()
		{
			JNIEnv.CallStaticVoidMethod( m_clGANSdk, m_metClearCache );
		}
		
		public static void SetActivityInForeground( bool bActivityInForeground )
		{
			// The bool is wrapped in a JValue to match the (Z)V signature.
			JNIEnv.CallStaticVoidMethod( m_clGANSdk, m_metSetActivityInForeground, new JValue(bActivityInForeground) );
		}
		
		public static void Shutdown()
		{
			// Releases the class reference that every call here passes, so the other methods must
			// not run after this.
			JNIEnv.DeleteGlobalRef(m_clGANSdk);	
		}
		
		private static void RegisterWithPublisherID()
		{
			// The publisher ID is wrapped in a Java string, and the listener, a Java.Lang.Object,
			// is passed as the SDK's GANVideoAdListener.
			JNIEnv.CallStaticVoidMethod( m_clGANSdk, m_metRegisterWithPublisherID, new JValue(m_clActivity), new JValue(new Java.Lang.String(GAN_PUBLISHER_ID)), new JValue (m_clVideoAdSDKListener));
		}
	}
}
