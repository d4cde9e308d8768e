/*
 * Exposes static methods of a Java utility class to .NET through JNI, together with constructors
 * that create or wrap an instance. Each static wrapper follows the same sequence: look up and
 * cache the method ID on first use against the shared class reference, copy string arguments into
 * Java strings, make the call, turn the returned Java string or Long into a managed value, and
 * free the argument references. The class reference and all method IDs live in static fields, so
 * once set they are shared by every caller.
 */
using System;
using System.Text;
using Android.Runtime;

namespace Com.Renvario.Util {
	/// <summary>
	/// Represents an existing Java class; DoNotGenerateAcw marks that no Android callable wrapper
	/// is made for it.
	/// </summary>
	[global::Android.Runtime.Register ("com/renvario/util/GUIDUtil", DoNotGenerateAcw=true)]
	public class GUIDUtil : global::Java.Lang.Object {
		static IntPtr java_class_handle;
		/// <summary>
		/// Looks the Java class up on each read; passing java_class_handle by ref lets FindClass
		/// store the result there so later reads reuse it.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/renvario/util/GUIDUtil", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (GUIDUtil); }
		}

		/// <summary>
		/// Wraps an existing Java object when the runtime already has a handle, so no new Java
		/// instance is created.
		/// </summary>
		protected GUIDUtil (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_ctor;
		/// <summary>
		/// The base is given a zero handle, and the real handle is attached by one of the paths
		/// below.
		/// </summary>
		[Android.Runtime.Register (".ctor", "()V", "")]
		public GUIDUtil () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle already attached at this point means a peer exists, so no second Java
			// object is created.
			if (Handle != IntPtr.Zero)
				return;

			// A managed subclass needs a Java object of its own Java type, so CreateInstance is
			// given the runtime type instead of the fixed class used in the last path.
			if (GetType () != typeof (GUIDUtil)) {
				SetHandle (JNIEnv.CreateInstance (GetType (), "()V"), JniHandleOwnership.TransferLocalRef);
				return;
			}

			// Base-class path: cache the ID of the no-argument <init> once, then create the object
			// and hand its local reference over to this wrapper.
			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			SetHandle (JNIEnv.NewObject (class_ref, id_ctor), JniHandleOwnership.TransferLocalRef);
		}

		static IntPtr id_fbLibGetPendingCookie_Ljava_lang_Class_Landroid_content_Context_;
		[Android.Runtime.Register ("fbLibGetPendingCookie", "(Ljava/lang/Class;Landroid/content/Context;)Ljava/lang/String;", "")]
		public static unsafe global::System.String FbLibGetPendingCookie (global::Java.Lang.Class p0, global::Android.Content.Context p1)
		{
			// The Class and Context arguments are already Java objects, so they are passed as
			// JValues with no conversion; the returned string's local reference is handed to
			// GetString with TransferLocalRef, which takes ownership of it.
			if (id_fbLibGetPendingCookie_Ljava_lang_Class_Landroid_content_Context_ == IntPtr.Zero)
				id_fbLibGetPendingCookie_Ljava_lang_Class_Landroid_content_Context_ = JNIEnv.GetStaticMethodID (class_ref, "fbLibGetPendingCookie", "(Ljava/lang/Class;Landroid/content/Context;)Ljava/lang/String;");
			global::System.String __ret = JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_fbLibGetPendingCookie_Ljava_lang_Class_Landroid_content_Context_, new JValue (p0), new JValue (p1)), JniHandleOwnership.TransferLocalRef);
			return __ret;
		}

		static IntPtr id_generateSenderId;
		[Android.Runtime.Register ("generateSenderId", "()Ljava/lang/Long;", "")]
		public static unsafe global::Java.Lang.Long GenerateSenderId ()
		{
			// Returns the Java boxed Long itself, not a .NET long; GetObject takes ownership of
			// the returned local reference.
			if (id_generateSenderId == IntPtr.Zero)
				id_generateSenderId = JNIEnv.GetStaticMethodID (class_ref, "generateSenderId", "()Ljava/lang/Long;");
			return global::Java.Lang.Object.GetObject<global::Java.Lang.Long> (JNIEnv.CallStaticObjectMethod  (class_ref, id_generateSenderId), JniHandleOwnership.TransferLocalRef);
		}

		static IntPtr id_generateShortTrackingId_Landroid_content_Context_Ljava_lang_String_;
		[Android.Runtime.Register ("generateShortTrackingId", "(Landroid/content/Context;Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe global::System.String GenerateShortTrackingId (global::Android.Content.Context p0, global::System.String p1)
		{
			if (id_generateShortTrackingId_Landroid_content_Context_Ljava_lang_String_ == IntPtr.Zero)
				id_generateShortTrackingId_Landroid_content_Context_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "generateShortTrackingId", "(Landroid/content/Context;Ljava/lang/String;)Ljava/lang/String;");
			// The string argument is copied into a new Java string whose local reference must stay
			// alive until the call returns; it is deleted right after so repeated calls do not
			// accumulate local references.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			global::System.String __ret = JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_generateShortTrackingId_Landroid_content_Context_Ljava_lang_String_, new JValue (p0), new JValue (native_p1)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p1);
			return __ret;
		}

		static IntPtr id_generateShortTrackingId_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_;
		[Android.Runtime.Register ("generateShortTrackingId", "(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe global::System.String GenerateShortTrackingId (global::Android.Content.Context p0, global::System.String p1, global::System.String p2)
		{
			if (id_generateShortTrackingId_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_generateShortTrackingId_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "generateShortTrackingId", "(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;");
			// Three-argument overload: same steps as above with a second string, converted before
			// the call and freed after it in the same order.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			global::System.String __ret = JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_generateShortTrackingId_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_, new JValue (p0), new JValue (native_p1), new JValue (native_p2)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p1);
			JNIEnv.DeleteLocalRef (native_p2);
			return __ret;
		}

		static IntPtr id_generateTrackingId;
		[Android.Runtime.Register ("generateTrackingId", "()Ljava/lang/String;", "")]
		public static unsafe global::System.String GenerateTrackingId ()
		{
			if (id_generateTrackingId == IntPtr.Zero)
				id_generateTrackingId = JNIEnv.GetStaticMethodID (class_ref, "generateTrackingId", "()Ljava/lang/String;");
			// No arguments, so nothing needs freeing; only the returned reference is transferred.
			return JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_generateTrackingId), JniHandleOwnership.TransferLocalRef);
		}

		static IntPtr id_hashTrackingTag_Ljava_lang_String_Ljava_lang_String_;
		[Android.Runtime.Register ("hashTrackingTag", "(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe global::System.String HashTrackingTag (global::System.String p0, global::System.String p1)
		{
			if (id_hashTrackingTag_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_hashTrackingTag_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "hashTrackingTag", "(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;");
			// Both strings are converted before the call and deleted after it, since Java reads
			// them during the call.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			global::System.String __ret = JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_hashTrackingTag_Ljava_lang_String_Ljava_lang_String_, new JValue (native_p0), new JValue (native_p1)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
			return __ret;
		}

		static IntPtr id_md5_Ljava_lang_String_;
		[Android.Runtime.Register ("md5", "(Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe global::System.String Md5 (global::System.String p0)
		{
			if (id_md5_Ljava_lang_String_ == IntPtr.Zero)
				id_md5_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "md5", "(Ljava/lang/String;)Ljava/lang/String;");
			// Forwards to the Java static md5; the result comes back as a Java string and is
			// copied into a managed string.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			global::System.String __ret = JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_md5_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		static IntPtr id_sanitizeTrackingTag_Ljava_lang_String_;
		[Android.Runtime.Register ("sanitizeTrackingTag", "(Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe global::System.String SanitizeTrackingTag (global::System.String p0)
		{
			if (id_sanitizeTrackingTag_Ljava_lang_String_ == IntPtr.Zero)
				id_sanitizeTrackingTag_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "sanitizeTrackingTag", "(Ljava/lang/String;)Ljava/lang/String;");
			// Forwards to the Java static sanitizeTrackingTag with the same convert, call and free
			// sequence.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			global::System.String __ret = JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_sanitizeTrackingTag_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}
	}
}
