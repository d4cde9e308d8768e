/*
 * Exposes the Java broadcast receiver class com/renvario/InstallReceiver to .NET code, and its
 * managed members hold no logic of their own. Each outgoing call looks up a JNI method or field ID
 * once and caches it in a static field. It then converts its arguments to JNI references, invokes
 * the Java member, and deletes any local references it created. Incoming calls from Java reach
 * managed overrides in subclasses through connector methods: a Get...Handler method builds a
 * cached delegate over an n_ method, which wraps the raw handles as managed peers and calls the
 * virtual member. The nested ReferrerEventType wraps a Java enum whose Ad and Partner constants
 * are the values SetReferrerEventType accepts.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Android.Content;

namespace Com.Renvario {
	/// <java-name>com/renvario/InstallReceiver</java-name>
	[global::Android.Runtime.Register ("com/renvario/InstallReceiver", DoNotGenerateAcw=true)]
	public class InstallReceiver : global::Android.Content.BroadcastReceiver {
		/// <summary>
		/// The value <c>"com.android.vending.INSTALL_REFERRER"</c>
		/// </summary>
		/// <java-name>ACTION_INSTALL_REFERRER</java-name>
		[global::Android.Runtime.Register ("ACTION_INSTALL_REFERRER")]
		protected const string ActionInstallReferrer = "com.android.vending.INSTALL_REFERRER";

		/// <summary>
		/// The value <c>"st1"</c>
		/// </summary>
		/// <java-name>DEFAULT_SUBTYPE1_KEY</java-name>
		[global::Android.Runtime.Register ("DEFAULT_SUBTYPE1_KEY")]
		protected const string DefaultSubtype1Key = "st1";

		/// <summary>
		/// The value <c>"st2"</c>
		/// </summary>
		/// <java-name>DEFAULT_SUBTYPE2_KEY</java-name>
		[global::Android.Runtime.Register ("DEFAULT_SUBTYPE2_KEY")]
		protected const string DefaultSubtype2Key = "st2";

		/// <summary>
		/// The value <c>"st3"</c>
		/// </summary>
		/// <java-name>DEFAULT_SUBTYPE3_KEY</java-name>
		[global::Android.Runtime.Register ("DEFAULT_SUBTYPE3_KEY")]
		protected const string DefaultSubtype3Key = "st3";

		/// <summary>
		/// The value <c>"tu"</c>
		/// </summary>
		/// <java-name>DEFAULT_TYPE_KEY</java-name>
		[global::Android.Runtime.Register ("DEFAULT_TYPE_KEY")]
		protected const string DefaultTypeKey = "tu";

		/// <summary>
		/// The value <c>"ad"</c>
		/// </summary>
		/// <java-name>EVENT_TYPE_AD</java-name>
		[global::Android.Runtime.Register ("EVENT_TYPE_AD")]
		protected const string EventTypeAd = "ad";

		/// <summary>
		/// The value <c>"partner"</c>
		/// </summary>
		/// <java-name>EVENT_TYPE_PARTNER</java-name>
		[global::Android.Runtime.Register ("EVENT_TYPE_PARTNER")]
		protected const string EventTypePartner = "partner";

		/// <summary>
		/// The value <c>"referrer"</c>
		/// </summary>
		/// <java-name>EXTRA_REFERRER</java-name>
		[global::Android.Runtime.Register ("EXTRA_REFERRER")]
		protected const string ExtraReferrer = "referrer";
		/// <summary>
		/// Cached global reference to the Java class; it starts as IntPtr.Zero and is filled by the
		/// first FindClass call through class_ref.
		/// </summary>
		internal static IntPtr java_class_handle;
		/// <summary>
		/// Every method and field lookup in this class goes through this property, so the Java
		/// class is resolved once and then reused from java_class_handle.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/renvario/InstallReceiver", ref java_class_handle);
			}
		}

		/// <summary>
		/// The wrappers below compare against the threshold class and type to choose between
		/// virtual and nonvirtual JNI dispatch.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Exactly InstallReceiver, so GetType() equals this only for direct instances and differs
		/// for any managed subclass.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (InstallReceiver); }
		}

		/// <summary>
		/// Used by the runtime to wrap an existing Java object; transfer says whether this peer
		/// takes over the given reference or only borrows it.
		/// </summary>
		protected InstallReceiver (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Cached JNI ID of the Java no-argument constructor, looked up on the first direct
		/// construction.
		/// </summary>
		static IntPtr id_ctor;
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public InstallReceiver () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle is already set when the Java side created the object and the runtime is
			// building its managed peer, so no second Java object may be made.
			if (Handle != IntPtr.Zero)
				return;

			// A managed subclass needs a Java object of its own generated Java type, so that
			// overrides can be reached from Java; CreateInstance builds that by type instead of
			// using this class's constructor ID.
			if (GetType () != typeof (InstallReceiver)) {
				SetHandle (
						JNIEnv.CreateInstance (GetType (), "()V", new JValue[0]), 
						JniHandleOwnership.TransferLocalRef);
			} else {
				// TransferLocalRef hands the new local reference to SetHandle, which takes
				// ownership of it, so it is not deleted here.
				if (id_ctor == IntPtr.Zero)
					id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
				SetHandle (
						JNIEnv.NewObject (class_ref, id_ctor), 
						JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// The delegate is kept in a static field so it stays reachable for as long as Java may
		/// call through it.
		/// </summary>
		static Delegate cb_dump_Landroid_content_Context_;
		static IntPtr id_dump_Landroid_content_Context_;
#pragma warning disable 0169
		/// <summary>
		/// Connector named in the Register attribute on Dump; it is found by name, which is why the
		/// unused-member warning is disabled around it.
		/// </summary>
		static Delegate GetDump_Landroid_content_Context_Handler ()
		{
			if (cb_dump_Landroid_content_Context_ == null)
				cb_dump_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Dump_Landroid_content_Context_);
			return cb_dump_Landroid_content_Context_;
		}

		/// <summary>
		/// Entry point for Java calls to dump on an object whose managed class overrides Dump.
		/// </summary>
		static void n_Dump_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// DoNotTransfer because the JNI caller still owns these references; the wrappers only
			// borrow them for the duration of the call.
			global::Com.Renvario.InstallReceiver __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.InstallReceiver> (native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Dump (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Protected and virtual: a managed override is reached from Java through the connector,
		/// while this base body forwards to the Java implementation.
		/// </summary>
		[global::Android.Runtime.Register ("dump", "(Landroid/content/Context;)V", "GetDump_Landroid_content_Context_Handler")]
		protected virtual void Dump (global::Android.Content.Context p0)
		{
			// The method ID is looked up lazily on first use and reused from the static field
			// afterwards.
			if (id_dump_Landroid_content_Context_ == IntPtr.Zero)
				id_dump_Landroid_content_Context_ = JNIEnv.GetMethodID (class_ref, "dump", "(Landroid/content/Context;)V");
			// For a direct instance a normal virtual call is made. From a subclass a virtual call
			// would route back into the managed override, which may call this base, and loop. The
			// nonvirtual call on the threshold class runs the Java base body only.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_dump_Landroid_content_Context_, new JValue (p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_dump_Landroid_content_Context_, new JValue (p0));
		}

		/// <summary>
		/// Cached delegate and method ID for onReceive, following the same lazy pattern as dump.
		/// </summary>
		static Delegate cb_onReceive_Landroid_content_Context_Landroid_content_Intent_;
		static IntPtr id_onReceive_Landroid_content_Context_Landroid_content_Intent_;
#pragma warning disable 0169
		/// <summary>
		/// Connector that lets Java deliver onReceive to a managed override of OnReceive.
		/// </summary>
		static Delegate GetOnReceive_Landroid_content_Context_Landroid_content_Intent_Handler ()
		{
			if (cb_onReceive_Landroid_content_Context_Landroid_content_Intent_ == null)
				cb_onReceive_Landroid_content_Context_Landroid_content_Intent_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_OnReceive_Landroid_content_Context_Landroid_content_Intent_);
			return cb_onReceive_Landroid_content_Context_Landroid_content_Intent_;
		}

		/// <summary>
		/// Receives the raw context and intent handles from Java and turns each into its managed
		/// peer before dispatching.
		/// </summary>
		static void n_OnReceive_Landroid_content_Context_Landroid_content_Intent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Renvario.InstallReceiver __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.InstallReceiver> (native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Intent p1 = global::Java.Lang.Object.GetObject<global::Android.Content.Intent> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.OnReceive (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Overrides BroadcastReceiver.OnReceive; calling this base forwards the context and intent
		/// to the Java onReceive of this class.
		/// </summary>
		[global::Android.Runtime.Register ("onReceive", "(Landroid/content/Context;Landroid/content/Intent;)V", "GetOnReceive_Landroid_content_Context_Landroid_content_Intent_Handler")]
		public override void OnReceive (global::Android.Content.Context p0, global::Android.Content.Intent p1)
		{
			if (id_onReceive_Landroid_content_Context_Landroid_content_Intent_ == IntPtr.Zero)
				id_onReceive_Landroid_content_Context_Landroid_content_Intent_ = JNIEnv.GetMethodID (class_ref, "onReceive", "(Landroid/content/Context;Landroid/content/Intent;)V");
			// Same virtual or nonvirtual choice as in Dump, with both arguments passed as
			// JValue-wrapped objects.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_onReceive_Landroid_content_Context_Landroid_content_Intent_, new JValue (p0), new JValue (p1));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_onReceive_Landroid_content_Context_Landroid_content_Intent_, new JValue (p0), new JValue (p1));
		}

		/// <summary>
		/// Cached delegate and method ID for onReferralEvent, whose third argument is a
		/// java.util.Map.
		/// </summary>
		static Delegate cb_onReferralEvent_Landroid_content_Context_Landroid_content_Intent_Ljava_util_Map_;
		static IntPtr id_onReferralEvent_Landroid_content_Context_Landroid_content_Intent_Ljava_util_Map_;
#pragma warning disable 0169
		static Delegate GetOnReferralEvent_Landroid_content_Context_Landroid_content_Intent_Ljava_util_Map_Handler ()
		{
			if (cb_onReferralEvent_Landroid_content_Context_Landroid_content_Intent_Ljava_util_Map_ == null)
				cb_onReferralEvent_Landroid_content_Context_Landroid_content_Intent_Ljava_util_Map_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_OnReferralEvent_Landroid_content_Context_Landroid_content_Intent_Ljava_util_Map_);
			return cb_onReferralEvent_Landroid_content_Context_Landroid_content_Intent_Ljava_util_Map_;
		}

		/// <summary>
		/// Turns three borrowed handles from Java into a context, an intent and a string dictionary
		/// before calling the managed override.
		/// </summary>
		static void n_OnReferralEvent_Landroid_content_Context_Landroid_content_Intent_Ljava_util_Map_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			global::Com.Renvario.InstallReceiver __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.InstallReceiver> (native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Intent p1 = global::Java.Lang.Object.GetObject<global::Android.Content.Intent> (native_p1, JniHandleOwnership.DoNotTransfer);
			// FromJniHandle gives a dictionary view over the Java Map; with DoNotTransfer it
			// borrows the handle rather than owning it.
			global::System.Collections.Generic.IDictionary<string, string> p2 = (global::System.Collections.Generic.IDictionary<string, string>)global::Android.Runtime.JavaDictionary<string, string>.FromJniHandle (native_p2, JniHandleOwnership.DoNotTransfer);
			__this.OnReferralEvent (p0, p1, p2);
		}
#pragma warning restore 0169

		/// <summary>
		/// Virtual hook taking a context, the received intent and a string-to-string map, forwarded
		/// to the Java method of the same name.
		/// </summary>
		[global::Android.Runtime.Register ("onReferralEvent", "(Landroid/content/Context;Landroid/content/Intent;Ljava/util/Map;)V", "GetOnReferralEvent_Landroid_content_Context_Landroid_content_Intent_Ljava_util_Map_Handler")]
		public virtual void OnReferralEvent (global::Android.Content.Context p0, global::Android.Content.Intent p1, global::System.Collections.Generic.IDictionary<string, string> p2)
		{
			if (id_onReferralEvent_Landroid_content_Context_Landroid_content_Intent_Ljava_util_Map_ == IntPtr.Zero)
				id_onReferralEvent_Landroid_content_Context_Landroid_content_Intent_Ljava_util_Map_ = JNIEnv.GetMethodID (class_ref, "onReferralEvent", "(Landroid/content/Context;Landroid/content/Intent;Ljava/util/Map;)V");
			// The managed dictionary has to be turned into a Java Map reference before it can be
			// passed through JNI.
			IntPtr native_p2 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p2);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_onReferralEvent_Landroid_content_Context_Landroid_content_Intent_Ljava_util_Map_, new JValue (p0), new JValue (p1), new JValue (native_p2));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_onReferralEvent_Landroid_content_Context_Landroid_content_Intent_Ljava_util_Map_, new JValue (p0), new JValue (p1), new JValue (native_p2));
			// Frees the local Map reference made above; it is needed only for the duration of the
			// Java call.
			JNIEnv.DeleteLocalRef (native_p2);
		}

		/// <summary>
		/// Cached static method ID; static methods are looked up with GetStaticMethodID instead of
		/// GetMethodID.
		/// </summary>
		static IntPtr id_parseReferrerArguments_Ljava_lang_String_;
		/// <summary>
		/// Static call with no connector, so it always runs the Java method and cannot be
		/// overridden from managed code.
		/// </summary>
		[global::Android.Runtime.Register ("parseReferrerArguments", "(Ljava/lang/String;)Ljava/util/Map;", "")]
		public static global::System.Collections.Generic.IDictionary<string, string> ParseReferrerArguments (string p0)
		{
			if (id_parseReferrerArguments_Ljava_lang_String_ == IntPtr.Zero)
				id_parseReferrerArguments_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "parseReferrerArguments", "(Ljava/lang/String;)Ljava/util/Map;");
			// The .NET string is copied into a new Java string held as a local reference.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// TransferLocalRef makes the returned dictionary wrapper own the Map reference from
			// the call, so it is not deleted separately here.
			global::System.Collections.Generic.IDictionary<string, string> __ret = (global::System.Collections.Generic.IDictionary<string, string>)global::Android.Runtime.JavaDictionary<string, string>.FromJniHandle (JNIEnv.CallStaticObjectMethod  (class_ref, id_parseReferrerArguments_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			// Only the argument string is freed; the result reference now belongs to __ret.
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		/// <summary>
		/// Cached delegate and method ID for setReferrerEventSubtype1; subtypes 2 and 3 below
		/// repeat this pattern with their own fields.
		/// </summary>
		static Delegate cb_setReferrerEventSubtype1_Landroid_content_Context_Ljava_lang_String_;
		static IntPtr id_setReferrerEventSubtype1_Landroid_content_Context_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetReferrerEventSubtype1_Landroid_content_Context_Ljava_lang_String_Handler ()
		{
			if (cb_setReferrerEventSubtype1_Landroid_content_Context_Ljava_lang_String_ == null)
				cb_setReferrerEventSubtype1_Landroid_content_Context_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetReferrerEventSubtype1_Landroid_content_Context_Ljava_lang_String_);
			return cb_setReferrerEventSubtype1_Landroid_content_Context_Ljava_lang_String_;
		}

		/// <summary>
		/// The string arrives as a Java string handle and is copied into a .NET string by GetString
		/// without taking ownership.
		/// </summary>
		static void n_SetReferrerEventSubtype1_Landroid_content_Context_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Renvario.InstallReceiver __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.InstallReceiver> (native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			// GetString copies the characters, so the .NET string stays valid after Java releases
			// the reference.
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.SetReferrerEventSubtype1 (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Virtual setter taking a context and a string, forwarded to the Java
		/// setReferrerEventSubtype1.
		/// </summary>
		[global::Android.Runtime.Register ("setReferrerEventSubtype1", "(Landroid/content/Context;Ljava/lang/String;)V", "GetSetReferrerEventSubtype1_Landroid_content_Context_Ljava_lang_String_Handler")]
		public virtual void SetReferrerEventSubtype1 (global::Android.Content.Context p0, string p1)
		{
			if (id_setReferrerEventSubtype1_Landroid_content_Context_Ljava_lang_String_ == IntPtr.Zero)
				id_setReferrerEventSubtype1_Landroid_content_Context_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setReferrerEventSubtype1", "(Landroid/content/Context;Ljava/lang/String;)V");
			// The string argument needs its own local Java reference, made before the call and
			// deleted right after it.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setReferrerEventSubtype1_Landroid_content_Context_Ljava_lang_String_, new JValue (p0), new JValue (native_p1));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_setReferrerEventSubtype1_Landroid_content_Context_Ljava_lang_String_, new JValue (p0), new JValue (native_p1));
			// Deleting the argument reference here keeps repeated calls from piling up local
			// references in the current JNI frame.
			JNIEnv.DeleteLocalRef (native_p1);
		}

		/// <summary>
		/// Same delegate and ID caching as subtype 1, for setReferrerEventSubtype2.
		/// </summary>
		static Delegate cb_setReferrerEventSubtype2_Landroid_content_Context_Ljava_lang_String_;
		static IntPtr id_setReferrerEventSubtype2_Landroid_content_Context_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetReferrerEventSubtype2_Landroid_content_Context_Ljava_lang_String_Handler ()
		{
			if (cb_setReferrerEventSubtype2_Landroid_content_Context_Ljava_lang_String_ == null)
				cb_setReferrerEventSubtype2_Landroid_content_Context_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetReferrerEventSubtype2_Landroid_content_Context_Ljava_lang_String_);
			return cb_setReferrerEventSubtype2_Landroid_content_Context_Ljava_lang_String_;
		}

		static void n_SetReferrerEventSubtype2_Landroid_content_Context_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Renvario.InstallReceiver __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.InstallReceiver> (native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.SetReferrerEventSubtype2 (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Works like SetReferrerEventSubtype1 but targets setReferrerEventSubtype2 on the Java
		/// side.
		/// </summary>
		[global::Android.Runtime.Register ("setReferrerEventSubtype2", "(Landroid/content/Context;Ljava/lang/String;)V", "GetSetReferrerEventSubtype2_Landroid_content_Context_Ljava_lang_String_Handler")]
		public virtual void SetReferrerEventSubtype2 (global::Android.Content.Context p0, string p1)
		{
			if (id_setReferrerEventSubtype2_Landroid_content_Context_Ljava_lang_String_ == IntPtr.Zero)
				id_setReferrerEventSubtype2_Landroid_content_Context_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setReferrerEventSubtype2", "(Landroid/content/Context;Ljava/lang/String;)V");
			IntPtr native_p1 = JNIEnv.NewString (p1);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setReferrerEventSubtype2_Landroid_content_Context_Ljava_lang_String_, new JValue (p0), new JValue (native_p1));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_setReferrerEventSubtype2_Landroid_content_Context_Ljava_lang_String_, new JValue (p0), new JValue (native_p1));
			JNIEnv.DeleteLocalRef (native_p1);
		}

		/// <summary>
		/// Same delegate and ID caching as subtype 1, for setReferrerEventSubtype3.
		/// </summary>
		static Delegate cb_setReferrerEventSubtype3_Landroid_content_Context_Ljava_lang_String_;
		static IntPtr id_setReferrerEventSubtype3_Landroid_content_Context_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetReferrerEventSubtype3_Landroid_content_Context_Ljava_lang_String_Handler ()
		{
			if (cb_setReferrerEventSubtype3_Landroid_content_Context_Ljava_lang_String_ == null)
				cb_setReferrerEventSubtype3_Landroid_content_Context_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetReferrerEventSubtype3_Landroid_content_Context_Ljava_lang_String_);
			return cb_setReferrerEventSubtype3_Landroid_content_Context_Ljava_lang_String_;
		}

		static void n_SetReferrerEventSubtype3_Landroid_content_Context_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Renvario.InstallReceiver __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.InstallReceiver> (native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.SetReferrerEventSubtype3 (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Works like SetReferrerEventSubtype1 but targets setReferrerEventSubtype3 on the Java
		/// side.
		/// </summary>
		[global::Android.Runtime.Register ("setReferrerEventSubtype3", "(Landroid/content/Context;Ljava/lang/String;)V", "GetSetReferrerEventSubtype3_Landroid_content_Context_Ljava_lang_String_Handler")]
		public virtual void SetReferrerEventSubtype3 (global::Android.Content.Context p0, string p1)
		{
			if (id_setReferrerEventSubtype3_Landroid_content_Context_Ljava_lang_String_ == IntPtr.Zero)
				id_setReferrerEventSubtype3_Landroid_content_Context_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setReferrerEventSubtype3", "(Landroid/content/Context;Ljava/lang/String;)V");
			IntPtr native_p1 = JNIEnv.NewString (p1);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setReferrerEventSubtype3_Landroid_content_Context_Ljava_lang_String_, new JValue (p0), new JValue (native_p1));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_setReferrerEventSubtype3_Landroid_content_Context_Ljava_lang_String_, new JValue (p0), new JValue (native_p1));
			JNIEnv.DeleteLocalRef (native_p1);
		}

		/// <summary>
		/// Cached delegate and method ID for setReferrerEventType, whose second parameter is the
		/// nested Java enum type.
		/// </summary>
		static Delegate cb_setReferrerEventType_Landroid_content_Context_Lcom_renvario_InstallReceiver_ReferrerEventType_;
		static IntPtr id_setReferrerEventType_Landroid_content_Context_Lcom_renvario_InstallReceiver_ReferrerEventType_;
#pragma warning disable 0169
		static Delegate GetSetReferrerEventType_Landroid_content_Context_Lcom_renvario_InstallReceiver_ReferrerEventType_Handler ()
		{
			if (cb_setReferrerEventType_Landroid_content_Context_Lcom_renvario_InstallReceiver_ReferrerEventType_ == null)
				cb_setReferrerEventType_Landroid_content_Context_Lcom_renvario_InstallReceiver_ReferrerEventType_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetReferrerEventType_Landroid_content_Context_Lcom_renvario_InstallReceiver_ReferrerEventType_);
			return cb_setReferrerEventType_Landroid_content_Context_Lcom_renvario_InstallReceiver_ReferrerEventType_;
		}

		/// <summary>
		/// Converts the incoming enum handle to its managed ReferrerEventType peer along with the
		/// context.
		/// </summary>
		static void n_SetReferrerEventType_Landroid_content_Context_Lcom_renvario_InstallReceiver_ReferrerEventType_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Renvario.InstallReceiver __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.InstallReceiver> (native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Since the enum is a Java object, its value travels as a reference and is wrapped
			// like any other object.
			global::Com.Renvario.InstallReceiver.ReferrerEventType p1 = global::Java.Lang.Object.GetObject<global::Com.Renvario.InstallReceiver.ReferrerEventType> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.SetReferrerEventType (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Protected virtual; callers pass ReferrerEventType.Ad or ReferrerEventType.Partner, and
		/// the Java object is passed directly, with no local reference to free.
		/// </summary>
		[global::Android.Runtime.Register ("setReferrerEventType", "(Landroid/content/Context;Lcom/renvario/InstallReceiver$ReferrerEventType;)V", "GetSetReferrerEventType_Landroid_content_Context_Lcom_renvario_InstallReceiver_ReferrerEventType_Handler")]
		protected virtual void SetReferrerEventType (global::Android.Content.Context p0, global::Com.Renvario.InstallReceiver.ReferrerEventType p1)
		{
			if (id_setReferrerEventType_Landroid_content_Context_Lcom_renvario_InstallReceiver_ReferrerEventType_ == IntPtr.Zero)
				id_setReferrerEventType_Landroid_content_Context_Lcom_renvario_InstallReceiver_ReferrerEventType_ = JNIEnv.GetMethodID (class_ref, "setReferrerEventType", "(Landroid/content/Context;Lcom/renvario/InstallReceiver$ReferrerEventType;)V");
			// Same dispatch rule as the other instance wrappers: virtual for a direct instance,
			// nonvirtual on the threshold class from subclasses.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setReferrerEventType_Landroid_content_Context_Lcom_renvario_InstallReceiver_ReferrerEventType_, new JValue (p0), new JValue (p1));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_setReferrerEventType_Landroid_content_Context_Lcom_renvario_InstallReceiver_ReferrerEventType_, new JValue (p0), new JValue (p1));
		}
		/// <java-name>com/renvario/InstallReceiver$ReferrerEventType</java-name>
		[global::Android.Runtime.Register ("com/renvario/InstallReceiver$ReferrerEventType", DoNotGenerateAcw=true)]
		protected internal sealed class ReferrerEventType : global::Java.Lang.Enum {
			/// <summary>
			/// Cached static field ID for the Ad constant, shared by its getter and setter.
			/// </summary>
			static IntPtr Ad_jfieldId;

			/// <summary>
			/// Each read fetches the Java static field again through JNI; the result is not kept on
			/// the managed side.
			/// </summary>
			[global::Android.Runtime.Register ("Ad")]
			public static global::Com.Renvario.InstallReceiver.ReferrerEventType Ad {
				get {
					if (Ad_jfieldId == IntPtr.Zero)
						Ad_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "Ad", "Lcom/renvario/InstallReceiver$ReferrerEventType;");
					// GetStaticObjectField returns a new local reference to the enum constant.
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, Ad_jfieldId);
					// TransferLocalRef lets the wrapper take over that local reference, so the
					// getter does not delete it.
					return global::Java.Lang.Object.GetObject<global::Com.Renvario.InstallReceiver.ReferrerEventType> (__ret, JniHandleOwnership.TransferLocalRef);
				}
				// Writes a value into the Java static field through JNI, using the same lazily
				// cached field ID.
				set {
					if (Ad_jfieldId == IntPtr.Zero)
						Ad_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "Ad", "Lcom/renvario/InstallReceiver$ReferrerEventType;");
					// The managed peer is turned into a local reference that SetStaticField can
					// accept.
					IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
					JNIEnv.SetStaticField (class_ref, Ad_jfieldId, native_value);
					// The local reference is freed once the field holds the value.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
			/// <summary>
			/// Cached static field ID for the Partner constant; its property mirrors Ad.
			/// </summary>
			static IntPtr Partner_jfieldId;

			[global::Android.Runtime.Register ("Partner")]
			public static global::Com.Renvario.InstallReceiver.ReferrerEventType Partner {
				get {
					if (Partner_jfieldId == IntPtr.Zero)
						Partner_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "Partner", "Lcom/renvario/InstallReceiver$ReferrerEventType;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, Partner_jfieldId);
					return global::Java.Lang.Object.GetObject<global::Com.Renvario.InstallReceiver.ReferrerEventType> (__ret, JniHandleOwnership.TransferLocalRef);
				}
				set {
					if (Partner_jfieldId == IntPtr.Zero)
						Partner_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "Partner", "Lcom/renvario/InstallReceiver$ReferrerEventType;");
					IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
					JNIEnv.SetStaticField (class_ref, Partner_jfieldId, native_value);
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
			/// <summary>
			/// The enum's own class reference cache, separate from the enclosing receiver's
			/// java_class_handle.
			/// </summary>
			internal static IntPtr java_class_handle;
			/// <summary>
			/// Declared new so that lookups inside this type resolve to the enum's Java class
			/// rather than to an inherited or enclosing class_ref.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/renvario/InstallReceiver$ReferrerEventType", ref java_class_handle);
				}
			}

			/// <summary>
			/// Threshold members for the enum wrapper, pointing at its own Java class and managed
			/// type.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (ReferrerEventType); }
			}

			/// <summary>
			/// Internal, so peers are made only when the runtime wraps an existing Java enum
			/// object; managed code has no public way to construct one.
			/// </summary>
			internal ReferrerEventType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			/// <summary>
			/// Cached ID of the enum's static valueOf method.
			/// </summary>
			static IntPtr id_valueOf_Ljava_lang_String_;
			/// <summary>
			/// Maps a constant name to its enum value; the Java valueOf rejects a name that matches
			/// no constant.
			/// </summary>
			[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/renvario/InstallReceiver$ReferrerEventType;", "")]
			public static new global::Com.Renvario.InstallReceiver.ReferrerEventType ValueOf (string p0)
			{
				if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
					id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Lcom/renvario/InstallReceiver$ReferrerEventType;");
				// The name is passed as a temporary Java string that is deleted after the call,
				// while the returned constant's reference is handed to the wrapper.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				global::Com.Renvario.InstallReceiver.ReferrerEventType __ret = global::Java.Lang.Object.GetObject<global::Com.Renvario.InstallReceiver.ReferrerEventType> (JNIEnv.CallStaticObjectMethod  (class_ref, id_valueOf_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
				JNIEnv.DeleteLocalRef (native_p0);
				return __ret;
			}

			/// <summary>
			/// Cached ID of the enum's static values method.
			/// </summary>
			static IntPtr id_values;
			/// <summary>
			/// Returns every constant of the Java enum as a managed array.
			/// </summary>
			[global::Android.Runtime.Register ("values", "()[Lcom/renvario/InstallReceiver$ReferrerEventType;", "")]
			public static new global::Com.Renvario.InstallReceiver.ReferrerEventType[] Values ()
			{
				if (id_values == IntPtr.Zero)
					id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lcom/renvario/InstallReceiver$ReferrerEventType;");
				// GetArray takes ownership of the returned Java array reference and builds a
				// managed array of ReferrerEventType peers from its elements.
				return (global::Com.Renvario.InstallReceiver.ReferrerEventType[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (global::Com.Renvario.InstallReceiver.ReferrerEventType));
			}
		}

	}
}
