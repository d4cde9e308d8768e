/*
 * Lets managed code call listener methods on an existing Java object and lets Java calls reach
 * managed listener implementations. The constructor checks that the handle is an instance of the
 * Java interface and keeps a global reference to the object's runtime class. Each outgoing method
 * looks up its JNI method ID on that class once, caches it per instance and calls it on the
 * wrapped handle. Going the other way, static n_ methods resolve the managed listener behind a
 * Java reference and forward the call; Get…Handler methods lazily build and cache the delegates
 * that wrap them. Dispose releases the class reference.
 */
using System;
using System.Text;
using Android.Runtime;

namespace Com.Gan.Videoadsdk
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.gan.videoadsdk']/interface[@name='GANVideoAdListener']"
	[global::Android.Runtime.Register ("com/gan/videoadsdk/GANVideoAdListener", DoNotGenerateAcw=true)]
	internal class IGANVideoAdListenerInvoker : global::Java.Lang.Object, Com.Gan.Videoadsdk.IGANVideoAdListener {
		/// <summary>
		/// Resolved once when the type is initialized and shared by all instances. Validate uses it
		/// to check interface membership; method lookups use class_ref instead.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass ("com/gan/videoadsdk/GANVideoAdListener");

		/// <summary>
		/// Global reference to the wrapped object's concrete class, taken in the constructor and
		/// released in Dispose. Method IDs are looked up on it, and ThresholdClass returns it.
		/// IntPtr.Zero means it is not held.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Delegates to Java.Lang.Object.GetObject typed to the listener interface. The transfer
		/// flag decides whether the handle's reference is consumed.
		/// </summary>
		public static Com.Gan.Videoadsdk.IGANVideoAdListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<Com.Gan.Videoadsdk.IGANVideoAdListener> (handle, transfer);
		}

		/// <summary>
		/// Runs inside the base constructor call, so a handle whose object lacks the interface is
		/// rejected before the wrapper takes it. The exception message names the object's actual
		/// Java class.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.", 
						JNIEnv.GetClassNameFromInstance (handle), "com.gan.videoadsdk.GANVideoAdListener"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Zeroing after deletion makes a second Dispose skip DeleteGlobalRef instead of
			// freeing the same reference twice.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IGANVideoAdListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference, which is valid only in the current JNI
			// frame. It is promoted to a global reference for the wrapper's lifetime, and the
			// local one is freed at once.
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Hands the cached class reference to the Java.Lang.Object base; no lookup happens here.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return this.class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (IGANVideoAdListenerInvoker); }
		}


		/// <summary>
		/// Shared by all instances. It is built on the first request by the getter below and reused
		/// afterwards.
		/// </summary>
		static Delegate cb_onAdvertisingClicked;
#pragma warning disable 0169
		static Delegate GetOnAdvertisingClickedHandler ()
		{
			if (cb_onAdvertisingClicked == null)
				cb_onAdvertisingClicked = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnAdvertisingClicked);
			return cb_onAdvertisingClicked;
		}

		/// <summary>
		/// Entry point for calls coming from Java. native__this is resolved with DoNotTransfer
		/// because the reference belongs to the calling JNI frame. The call is then forwarded to
		/// whatever managed object implements the interface.
		/// </summary>
		static void n_OnAdvertisingClicked (IntPtr jnienv, IntPtr native__this)
		{
			Com.Gan.Videoadsdk.IGANVideoAdListener __this = global::Java.Lang.Object.GetObject<Com.Gan.Videoadsdk.IGANVideoAdListener> (native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnAdvertisingClicked ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Zero until the first call. The ID is then cached on this instance, so later calls skip
		/// GetMethodID.
		/// </summary>
		IntPtr id_onAdvertisingClicked;
		public void OnAdvertisingClicked ()
		{
			if (id_onAdvertisingClicked == IntPtr.Zero)
				id_onAdvertisingClicked = JNIEnv.GetMethodID (class_ref, "onAdvertisingClicked", "()V");
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onAdvertisingClicked);
		}

		static Delegate cb_onAdvertisingDidHide;
#pragma warning disable 0169
		static Delegate GetOnAdvertisingDidHideHandler ()
		{
			if (cb_onAdvertisingDidHide == null)
				cb_onAdvertisingDidHide = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnAdvertisingDidHide);
			return cb_onAdvertisingDidHide;
		}

		static void n_OnAdvertisingDidHide (IntPtr jnienv, IntPtr native__this)
		{
			Com.Gan.Videoadsdk.IGANVideoAdListener __this = global::Java.Lang.Object.GetObject<Com.Gan.Videoadsdk.IGANVideoAdListener> (native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnAdvertisingDidHide ();
		}
#pragma warning restore 0169

		IntPtr id_onAdvertisingDidHide;
		public void OnAdvertisingDidHide ()
		{
			if (id_onAdvertisingDidHide == IntPtr.Zero)
				id_onAdvertisingDidHide = JNIEnv.GetMethodID (class_ref, "onAdvertisingDidHide", "()V");
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onAdvertisingDidHide);
		}

		static Delegate cb_onAdvertisingEventTracked_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Same lazy caching as the other getters. The delegate type takes three pointers because
		/// the Java method takes a String argument.
		/// </summary>
		static Delegate GetOnAdvertisingEventTracked_Ljava_lang_String_Handler ()
		{
			if (cb_onAdvertisingEventTracked_Ljava_lang_String_ == null)
				cb_onAdvertisingEventTracked_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnAdvertisingEventTracked_Ljava_lang_String_);
			return cb_onAdvertisingEventTracked_Ljava_lang_String_;
		}

		static void n_OnAdvertisingEventTracked_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			Com.Gan.Videoadsdk.IGANVideoAdListener __this = global::Java.Lang.Object.GetObject<Com.Gan.Videoadsdk.IGANVideoAdListener> (native__this, JniHandleOwnership.DoNotTransfer);
			// Converts the Java string into a managed string. DoNotTransfer leaves the caller's
			// reference to be freed by the caller.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnAdvertisingEventTracked (p0);
		}
#pragma warning restore 0169

		IntPtr id_onAdvertisingEventTracked_Ljava_lang_String_;
		public void OnAdvertisingEventTracked (string p0)
		{
			// The JNI signature must match the Java method exactly (one String parameter, void
			// return) or GetMethodID cannot find it.
			if (id_onAdvertisingEventTracked_Ljava_lang_String_ == IntPtr.Zero)
				id_onAdvertisingEventTracked_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onAdvertisingEventTracked", "(Ljava/lang/String;)V");
			// NewString creates a Java local reference for p0. It is deleted right after the call,
			// so repeated calls within one native frame do not accumulate local references.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onAdvertisingEventTracked_Ljava_lang_String_, new JValue (native_p0));
			JNIEnv.DeleteLocalRef (native_p0);
		}

		/// <summary>
		/// Same three-part pattern as the clicked callback: a static delegate cache, a Java entry
		/// point and a cached-ID outgoing call.
		/// </summary>
		static Delegate cb_onAdvertisingNotAvailable;
#pragma warning disable 0169
		static Delegate GetOnAdvertisingNotAvailableHandler ()
		{
			if (cb_onAdvertisingNotAvailable == null)
				cb_onAdvertisingNotAvailable = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnAdvertisingNotAvailable);
			return cb_onAdvertisingNotAvailable;
		}

		static void n_OnAdvertisingNotAvailable (IntPtr jnienv, IntPtr native__this)
		{
			Com.Gan.Videoadsdk.IGANVideoAdListener __this = global::Java.Lang.Object.GetObject<Com.Gan.Videoadsdk.IGANVideoAdListener> (native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnAdvertisingNotAvailable ();
		}
#pragma warning restore 0169

		IntPtr id_onAdvertisingNotAvailable;
		public void OnAdvertisingNotAvailable ()
		{
			// The "()V" signature means no parameters and a void return, so no arguments are
			// marshaled.
			if (id_onAdvertisingNotAvailable == IntPtr.Zero)
				id_onAdvertisingNotAvailable = JNIEnv.GetMethodID (class_ref, "onAdvertisingNotAvailable", "()V");
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onAdvertisingNotAvailable);
		}

		/// <summary>
		/// Same lazy delegate cache; the first request creates the wrapper and later requests
		/// return the stored one.
		/// </summary>
		static Delegate cb_onAdvertisingPrefetchingDidComplete;
#pragma warning disable 0169
		static Delegate GetOnAdvertisingPrefetchingDidCompleteHandler ()
		{
			if (cb_onAdvertisingPrefetchingDidComplete == null)
				cb_onAdvertisingPrefetchingDidComplete = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnAdvertisingPrefetchingDidComplete);
			return cb_onAdvertisingPrefetchingDidComplete;
		}

		static void n_OnAdvertisingPrefetchingDidComplete (IntPtr jnienv, IntPtr native__this)
		{
			// Forwards to the managed implementation; no arguments are converted because the Java
			// method takes none.
			Com.Gan.Videoadsdk.IGANVideoAdListener __this = global::Java.Lang.Object.GetObject<Com.Gan.Videoadsdk.IGANVideoAdListener> (native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnAdvertisingPrefetchingDidComplete ();
		}
#pragma warning restore 0169

		IntPtr id_onAdvertisingPrefetchingDidComplete;
		public void OnAdvertisingPrefetchingDidComplete ()
		{
			// Looked up on class_ref, the object's own class, so the call reaches that class's
			// implementation.
			if (id_onAdvertisingPrefetchingDidComplete == IntPtr.Zero)
				id_onAdvertisingPrefetchingDidComplete = JNIEnv.GetMethodID (class_ref, "onAdvertisingPrefetchingDidComplete", "()V");
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onAdvertisingPrefetchingDidComplete);
		}

		static Delegate cb_onAdvertisingSetupFailed;
#pragma warning disable 0169
		static Delegate GetOnAdvertisingSetupFailedHandler ()
		{
			// Built only when null, so concurrent first requests may each create a delegate, but
			// the stored field ends up holding one of them.
			if (cb_onAdvertisingSetupFailed == null)
				cb_onAdvertisingSetupFailed = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnAdvertisingSetupFailed);
			return cb_onAdvertisingSetupFailed;
		}

		static void n_OnAdvertisingSetupFailed (IntPtr jnienv, IntPtr native__this)
		{
			Com.Gan.Videoadsdk.IGANVideoAdListener __this = global::Java.Lang.Object.GetObject<Com.Gan.Videoadsdk.IGANVideoAdListener> (native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnAdvertisingSetupFailed ();
		}
#pragma warning restore 0169

		IntPtr id_onAdvertisingSetupFailed;
		public void OnAdvertisingSetupFailed ()
		{
			// Cached per instance: another wrapper around a different object repeats this lookup
			// on its own class.
			if (id_onAdvertisingSetupFailed == IntPtr.Zero)
				id_onAdvertisingSetupFailed = JNIEnv.GetMethodID (class_ref, "onAdvertisingSetupFailed", "()V");
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onAdvertisingSetupFailed);
		}

		static Delegate cb_onAdvertisingSetupFinished;
#pragma warning disable 0169
		static Delegate GetOnAdvertisingSetupFinishedHandler ()
		{
			// Same lazy delegate cache as above.
			if (cb_onAdvertisingSetupFinished == null)
				cb_onAdvertisingSetupFinished = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnAdvertisingSetupFinished);
			return cb_onAdvertisingSetupFinished;
		}

		static void n_OnAdvertisingSetupFinished (IntPtr jnienv, IntPtr native__this)
		{
			Com.Gan.Videoadsdk.IGANVideoAdListener __this = global::Java.Lang.Object.GetObject<Com.Gan.Videoadsdk.IGANVideoAdListener> (native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnAdvertisingSetupFinished ();
		}
#pragma warning restore 0169

		IntPtr id_onAdvertisingSetupFinished;
		public void OnAdvertisingSetupFinished ()
		{
			// Method ID is fetched once per wrapper; CallVoidMethod then runs on the wrapped
			// handle.
			if (id_onAdvertisingSetupFinished == IntPtr.Zero)
				id_onAdvertisingSetupFinished = JNIEnv.GetMethodID (class_ref, "onAdvertisingSetupFinished", "()V");
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onAdvertisingSetupFinished);
		}

		static Delegate cb_onAdvertisingWillShow;
#pragma warning disable 0169
		static Delegate GetOnAdvertisingWillShowHandler ()
		{
			// Last of the lazily built delegates; like the others, it is kept in a static field.
			if (cb_onAdvertisingWillShow == null)
				cb_onAdvertisingWillShow = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnAdvertisingWillShow);
			return cb_onAdvertisingWillShow;
		}

		static void n_OnAdvertisingWillShow (IntPtr jnienv, IntPtr native__this)
		{
			Com.Gan.Videoadsdk.IGANVideoAdListener __this = global::Java.Lang.Object.GetObject<Com.Gan.Videoadsdk.IGANVideoAdListener> (native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnAdvertisingWillShow ();
		}
#pragma warning restore 0169

		IntPtr id_onAdvertisingWillShow;
		/// <summary>
		/// Calls the Java method with no arguments; the ID is resolved on the first call and
		/// cached.
		/// </summary>
		public void OnAdvertisingWillShow ()
		{
			if (id_onAdvertisingWillShow == IntPtr.Zero)
				id_onAdvertisingWillShow = JNIEnv.GetMethodID (class_ref, "onAdvertisingWillShow", "()V");
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onAdvertisingWillShow);
		}

	}
}
