/*
 * Exposes the Java class com/renvario/RenvarioPrefs to .NET code and lets Java call back into
 * managed subclasses through JNI. Each member looks up its JNI method ID on first use and keeps it
 * in a static field. It then calls the method virtually when the object is exactly this class, or
 * nonvirtually on the Java class when it is a subclass. String arguments become Java local
 * references that are deleted after the call, and returned objects are wrapped with
 * TransferLocalRef. The Get...Handler methods build, once each, the delegates that the Register
 * attributes name for Java-to-managed callbacks.
 */
using System;
using Android.Runtime;

namespace Com.Renvario {
	/// <summary>
	/// DoNotGenerateAcw=true tells the build not to emit a Java wrapper for this type, because the
	/// registered Java class com/renvario/RenvarioPrefs is expected to exist already; the string
	/// must match that class's JNI name exactly.
	/// </summary>
	[global::Android.Runtime.RegisterAttribute ("com/renvario/RenvarioPrefs", DoNotGenerateAcw=true)]
	public class RenvarioPrefs : global::Java.Lang.Object {
		/// <summary>
		/// Holds the Java class reference shared by every instance; it starts as IntPtr.Zero and is
		/// filled in by FindClass through the ref argument the first time class_ref is read.
		/// </summary>
		internal static IntPtr java_class_handle;

		/// <summary>
		/// Every method ID lookup and every nonvirtual call in this class goes through this
		/// property, so the class is resolved lazily on the first member access rather than at type
		/// load.
		/// </summary>
		internal static IntPtr class_ref { 
			get {
				return JNIEnv.FindClass ("com/renvario/RenvarioPrefs", ref java_class_handle);
			}
		}

		/// <summary>
		/// Used as the target class of the nonvirtual calls below, so that a subclass calling a
		/// base member reaches the Java implementation in RenvarioPrefs itself.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Each member compares GetType() against this value to choose between a virtual and a
		/// nonvirtual JNI call; a managed subclass never equals it.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (RenvarioPrefs); }
		}

		/// <summary>
		/// Used when the runtime wraps a Java object that already exists; transfer tells the base
		/// class whether to take over the reference in javaReference or leave it to the caller.
		/// </summary>
		protected RenvarioPrefs (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Cached ID of the Java constructor that takes a Context; it stays zero until the first
		/// direct construction of this exact type.
		/// </summary>
		static IntPtr id_ctor_Landroid_content_Context_;
		/// <summary>
		/// Creates a new Java object for a managed instance; the base is called with IntPtr.Zero so
		/// that this body decides how the Java peer is made.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe RenvarioPrefs (global::Android.Content.Context p0)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero Handle means a peer is already attached, as when Java created the object
			// and the runtime activated the managed side, so no second Java object is made.
			if (Handle != IntPtr.Zero)
				return;

			// For a managed subclass, CreateInstance builds the Java type registered for that
			// subclass with the same constructor signature, so Java calls reach the subclass's
			// overrides rather than a plain RenvarioPrefs.
			if (GetType () != typeof (RenvarioPrefs)) {
				SetHandle (
						global::Android.Runtime.JNIEnv.CreateInstance (GetType (), "(Landroid/content/Context;)V", new JValue (p0)),
						JniHandleOwnership.TransferLocalRef);
				return;
			}

			// The ID is fetched from class_ref once and kept in the static field, so later
			// constructions skip the lookup.
			if (id_ctor_Landroid_content_Context_ == IntPtr.Zero)
				id_ctor_Landroid_content_Context_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Landroid/content/Context;)V");
			// NewObject returns a local reference, and TransferLocalRef lets the wrapper take
			// ownership of it, so the caller does not release it.
			SetHandle (
					global::Android.Runtime.JNIEnv.NewObject (class_ref, id_ctor_Landroid_content_Context_, new JValue (p0)),
					JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Cached delegate for the isFirstRun callback; null until GetIsFirstRunHandler is first
		/// called.
		/// </summary>
		static Delegate cb_isFirstRun;
#pragma warning disable 0169
		/// <summary>
		/// Named as the connector in the Register attribute on the FirstRun getter; it wraps
		/// n_IsFirstRun once and returns the same delegate on every later call.
		/// </summary>
		static Delegate GetIsFirstRunHandler ()
		{
			if (cb_isFirstRun == null)
				cb_isFirstRun = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsFirstRun);
			return cb_isFirstRun;
		}

		/// <summary>
		/// Entry point when Java calls isFirstRun on an object with a managed peer: it looks up the
		/// existing wrapper without taking the reference, then reads FirstRun so that a subclass
		/// override runs.
		/// </summary>
		static bool n_IsFirstRun (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Renvario.RenvarioPrefs __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.RenvarioPrefs> (native__this, JniHandleOwnership.DoNotTransfer);
			return __this.FirstRun;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for the setFirstRun callback, built lazily by the handler below.
		/// </summary>
		static Delegate cb_setFirstRun_Z;
#pragma warning disable 0169
		static Delegate GetSetFirstRun_ZHandler ()
		{
			if (cb_setFirstRun_Z == null)
				cb_setFirstRun_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetFirstRun_Z);
			return cb_setFirstRun_Z;
		}

		/// <summary>
		/// Java passes the boolean directly, so no conversion is needed before assigning it through
		/// the virtual property setter.
		/// </summary>
		static void n_SetFirstRun_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Renvario.RenvarioPrefs __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.RenvarioPrefs> (native__this, JniHandleOwnership.DoNotTransfer);
			__this.FirstRun = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method IDs for isFirstRun and setFirstRun, filled on the first get and the first set
		/// respectively.
		/// </summary>
		static IntPtr id_isFirstRun;
		static IntPtr id_setFirstRun_Z;
		/// <summary>
		/// Maps the Java isFirstRun/setFirstRun pair onto a single virtual property that subclasses
		/// may override.
		/// </summary>
		public virtual unsafe bool FirstRun {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.renvario']/class[@name='RenvarioPrefs']/method[@name='isFirstRun' and count(parameter)=0]"
			[global::Android.Runtime.Register ("isFirstRun", "()Z", "GetIsFirstRunHandler")]
			get {
				if (id_isFirstRun == IntPtr.Zero)
					id_isFirstRun = JNIEnv.GetMethodID (class_ref, "isFirstRun", "()Z");
				// When the type is exactly RenvarioPrefs, a virtual call is fine. For a subclass,
				// a virtual Java call would dispatch back into the managed override and recurse,
				// so the Java base implementation is called nonvirtually.
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod (Handle, id_isFirstRun);
				else
					return JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, id_isFirstRun);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.renvario']/class[@name='RenvarioPrefs']/method[@name='setFirstRun' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[global::Android.Runtime.Register ("setFirstRun", "(Z)V", "GetSetFirstRun_ZHandler")]
			set {
				// The setter uses its own cached ID, separate from the getter's, and follows the
				// same virtual or nonvirtual choice.
				if (id_setFirstRun_Z == IntPtr.Zero)
					id_setFirstRun_Z = JNIEnv.GetMethodID (class_ref, "setFirstRun", "(Z)V");
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setFirstRun_Z, new JValue (value));
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, id_setFirstRun_Z, new JValue (value));
			}
		}

		/// <summary>
		/// Cached delegate for the getPreferences callback; there is no setter pair because Java
		/// exposes only a getter.
		/// </summary>
		static Delegate cb_getPreferences;
#pragma warning disable 0169
		static Delegate GetGetPreferencesHandler ()
		{
			if (cb_getPreferences == null)
				cb_getPreferences = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetPreferences);
			return cb_getPreferences;
		}

		static IntPtr n_GetPreferences (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Renvario.RenvarioPrefs __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.RenvarioPrefs> (native__this, JniHandleOwnership.DoNotTransfer);
			// The managed Preferences value is turned back into a local JNI reference, which is
			// the form Java expects as the return value of the native method.
			return JNIEnv.ToLocalJniHandle (__this.Preferences);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for getPreferences, resolved on the first read of Preferences.
		/// </summary>
		static IntPtr id_getPreferences;
		public virtual unsafe global::Android.Content.ISharedPreferences Preferences {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.renvario']/class[@name='RenvarioPrefs']/method[@name='getPreferences' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getPreferences", "()Landroid/content/SharedPreferences;", "GetGetPreferencesHandler")]
			get {
				if (id_getPreferences == IntPtr.Zero)
					id_getPreferences = JNIEnv.GetMethodID (class_ref, "getPreferences", "()Landroid/content/SharedPreferences;");
				// The Java call returns a local reference to a SharedPreferences. GetObject wraps
				// it as ISharedPreferences and, with TransferLocalRef, takes over that reference.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Android.Content.ISharedPreferences> (JNIEnv.CallObjectMethod (Handle, id_getPreferences), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Android.Content.ISharedPreferences> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, id_getPreferences), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached delegate for the getReferrerEventSubtype1 callback.
		/// </summary>
		static Delegate cb_getReferrerEventSubtype1;
#pragma warning disable 0169
		static Delegate GetGetReferrerEventSubtype1Handler ()
		{
			if (cb_getReferrerEventSubtype1 == null)
				cb_getReferrerEventSubtype1 = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetReferrerEventSubtype1);
			return cb_getReferrerEventSubtype1;
		}

		static IntPtr n_GetReferrerEventSubtype1 (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Renvario.RenvarioPrefs __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.RenvarioPrefs> (native__this, JniHandleOwnership.DoNotTransfer);
			// NewString makes a Java string from the managed value, and that local reference
			// becomes the return value handed back to Java.
			return JNIEnv.NewString (__this.ReferrerEventSubtype1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for the setReferrerEventSubtype1 callback.
		/// </summary>
		static Delegate cb_setReferrerEventSubtype1_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetReferrerEventSubtype1_Ljava_lang_String_Handler ()
		{
			if (cb_setReferrerEventSubtype1_Ljava_lang_String_ == null)
				cb_setReferrerEventSubtype1_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetReferrerEventSubtype1_Ljava_lang_String_);
			return cb_setReferrerEventSubtype1_Ljava_lang_String_;
		}

		static void n_SetReferrerEventSubtype1_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Renvario.RenvarioPrefs __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.RenvarioPrefs> (native__this, JniHandleOwnership.DoNotTransfer);
			// DoNotTransfer is used because the string argument's reference belongs to the JNI
			// call frame, not to this method, so it must not be released here.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ReferrerEventSubtype1 = p0;
		}
#pragma warning restore 0169

		static IntPtr id_getReferrerEventSubtype1;
		static IntPtr id_setReferrerEventSubtype1_Ljava_lang_String_;
		/// <summary>
		/// String property backed by getReferrerEventSubtype1 and setReferrerEventSubtype1; the
		/// Subtype2, Subtype3, EventType and SenderId properties below follow the same pattern with
		/// their own IDs and delegates.
		/// </summary>
		public virtual unsafe string ReferrerEventSubtype1 {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.renvario']/class[@name='RenvarioPrefs']/method[@name='getReferrerEventSubtype1' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getReferrerEventSubtype1", "()Ljava/lang/String;", "GetGetReferrerEventSubtype1Handler")]
			get {
				if (id_getReferrerEventSubtype1 == IntPtr.Zero)
					id_getReferrerEventSubtype1 = JNIEnv.GetMethodID (class_ref, "getReferrerEventSubtype1", "()Ljava/lang/String;");
				// The returned Java string is converted to a managed string, and TransferLocalRef
				// lets GetString release the local reference after copying.
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getReferrerEventSubtype1), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, id_getReferrerEventSubtype1), JniHandleOwnership.TransferLocalRef);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.renvario']/class[@name='RenvarioPrefs']/method[@name='setReferrerEventSubtype1' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[global::Android.Runtime.Register ("setReferrerEventSubtype1", "(Ljava/lang/String;)V", "GetSetReferrerEventSubtype1_Ljava_lang_String_Handler")]
			set {
				if (id_setReferrerEventSubtype1_Ljava_lang_String_ == IntPtr.Zero)
					id_setReferrerEventSubtype1_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setReferrerEventSubtype1", "(Ljava/lang/String;)V");
				// The Java string is created before the branch so that both call paths pass the
				// same reference, and the single DeleteLocalRef after the call covers either
				// branch.
				IntPtr native_value = JNIEnv.NewString (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setReferrerEventSubtype1_Ljava_lang_String_, new JValue (native_value));
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, id_setReferrerEventSubtype1_Ljava_lang_String_, new JValue (native_value));
				// Deletes the local reference made by NewString. Repeated sets without this would
				// accumulate local references in the current JNI frame.
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// Cached delegate for the getReferrerEventSubtype2 callback.
		/// </summary>
		static Delegate cb_getReferrerEventSubtype2;
#pragma warning disable 0169
		static Delegate GetGetReferrerEventSubtype2Handler ()
		{
			if (cb_getReferrerEventSubtype2 == null)
				cb_getReferrerEventSubtype2 = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetReferrerEventSubtype2);
			return cb_getReferrerEventSubtype2;
		}

		static IntPtr n_GetReferrerEventSubtype2 (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Renvario.RenvarioPrefs __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.RenvarioPrefs> (native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.ReferrerEventSubtype2);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for the setReferrerEventSubtype2 callback.
		/// </summary>
		static Delegate cb_setReferrerEventSubtype2_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetReferrerEventSubtype2_Ljava_lang_String_Handler ()
		{
			if (cb_setReferrerEventSubtype2_Ljava_lang_String_ == null)
				cb_setReferrerEventSubtype2_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetReferrerEventSubtype2_Ljava_lang_String_);
			return cb_setReferrerEventSubtype2_Ljava_lang_String_;
		}

		static void n_SetReferrerEventSubtype2_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Renvario.RenvarioPrefs __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.RenvarioPrefs> (native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ReferrerEventSubtype2 = p0;
		}
#pragma warning restore 0169

		static IntPtr id_getReferrerEventSubtype2;
		static IntPtr id_setReferrerEventSubtype2_Ljava_lang_String_;
		/// <summary>
		/// Same get and set pattern as ReferrerEventSubtype1, bound to the Subtype2 Java methods.
		/// </summary>
		public virtual unsafe string ReferrerEventSubtype2 {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.renvario']/class[@name='RenvarioPrefs']/method[@name='getReferrerEventSubtype2' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getReferrerEventSubtype2", "()Ljava/lang/String;", "GetGetReferrerEventSubtype2Handler")]
			get {
				if (id_getReferrerEventSubtype2 == IntPtr.Zero)
					id_getReferrerEventSubtype2 = JNIEnv.GetMethodID (class_ref, "getReferrerEventSubtype2", "()Ljava/lang/String;");
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getReferrerEventSubtype2), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, id_getReferrerEventSubtype2), JniHandleOwnership.TransferLocalRef);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.renvario']/class[@name='RenvarioPrefs']/method[@name='setReferrerEventSubtype2' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[global::Android.Runtime.Register ("setReferrerEventSubtype2", "(Ljava/lang/String;)V", "GetSetReferrerEventSubtype2_Ljava_lang_String_Handler")]
			set {
				if (id_setReferrerEventSubtype2_Ljava_lang_String_ == IntPtr.Zero)
					id_setReferrerEventSubtype2_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setReferrerEventSubtype2", "(Ljava/lang/String;)V");
				// Created before the call and deleted after it, whichever branch runs.
				IntPtr native_value = JNIEnv.NewString (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setReferrerEventSubtype2_Ljava_lang_String_, new JValue (native_value));
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, id_setReferrerEventSubtype2_Ljava_lang_String_, new JValue (native_value));
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// Cached delegate for the getReferrerEventSubtype3 callback.
		/// </summary>
		static Delegate cb_getReferrerEventSubtype3;
#pragma warning disable 0169
		static Delegate GetGetReferrerEventSubtype3Handler ()
		{
			if (cb_getReferrerEventSubtype3 == null)
				cb_getReferrerEventSubtype3 = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetReferrerEventSubtype3);
			return cb_getReferrerEventSubtype3;
		}

		static IntPtr n_GetReferrerEventSubtype3 (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Renvario.RenvarioPrefs __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.RenvarioPrefs> (native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.ReferrerEventSubtype3);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for the setReferrerEventSubtype3 callback.
		/// </summary>
		static Delegate cb_setReferrerEventSubtype3_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetReferrerEventSubtype3_Ljava_lang_String_Handler ()
		{
			if (cb_setReferrerEventSubtype3_Ljava_lang_String_ == null)
				cb_setReferrerEventSubtype3_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetReferrerEventSubtype3_Ljava_lang_String_);
			return cb_setReferrerEventSubtype3_Ljava_lang_String_;
		}

		static void n_SetReferrerEventSubtype3_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Renvario.RenvarioPrefs __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.RenvarioPrefs> (native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ReferrerEventSubtype3 = p0;
		}
#pragma warning restore 0169

		static IntPtr id_getReferrerEventSubtype3;
		static IntPtr id_setReferrerEventSubtype3_Ljava_lang_String_;
		/// <summary>
		/// Same get and set pattern as ReferrerEventSubtype1, bound to the Subtype3 Java methods.
		/// </summary>
		public virtual unsafe string ReferrerEventSubtype3 {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.renvario']/class[@name='RenvarioPrefs']/method[@name='getReferrerEventSubtype3' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getReferrerEventSubtype3", "()Ljava/lang/String;", "GetGetReferrerEventSubtype3Handler")]
			get {
				if (id_getReferrerEventSubtype3 == IntPtr.Zero)
					id_getReferrerEventSubtype3 = JNIEnv.GetMethodID (class_ref, "getReferrerEventSubtype3", "()Ljava/lang/String;");
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getReferrerEventSubtype3), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, id_getReferrerEventSubtype3), JniHandleOwnership.TransferLocalRef);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.renvario']/class[@name='RenvarioPrefs']/method[@name='setReferrerEventSubtype3' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[global::Android.Runtime.Register ("setReferrerEventSubtype3", "(Ljava/lang/String;)V", "GetSetReferrerEventSubtype3_Ljava_lang_String_Handler")]
			set {
				if (id_setReferrerEventSubtype3_Ljava_lang_String_ == IntPtr.Zero)
					id_setReferrerEventSubtype3_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setReferrerEventSubtype3", "(Ljava/lang/String;)V");
				IntPtr native_value = JNIEnv.NewString (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setReferrerEventSubtype3_Ljava_lang_String_, new JValue (native_value));
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, id_setReferrerEventSubtype3_Ljava_lang_String_, new JValue (native_value));
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// Cached delegate for the getReferrerEventType callback.
		/// </summary>
		static Delegate cb_getReferrerEventType;
#pragma warning disable 0169
		static Delegate GetGetReferrerEventTypeHandler ()
		{
			if (cb_getReferrerEventType == null)
				cb_getReferrerEventType = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetReferrerEventType);
			return cb_getReferrerEventType;
		}

		static IntPtr n_GetReferrerEventType (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Renvario.RenvarioPrefs __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.RenvarioPrefs> (native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.ReferrerEventType);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for the setReferrerEventType callback.
		/// </summary>
		static Delegate cb_setReferrerEventType_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetReferrerEventType_Ljava_lang_String_Handler ()
		{
			if (cb_setReferrerEventType_Ljava_lang_String_ == null)
				cb_setReferrerEventType_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetReferrerEventType_Ljava_lang_String_);
			return cb_setReferrerEventType_Ljava_lang_String_;
		}

		static void n_SetReferrerEventType_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Renvario.RenvarioPrefs __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.RenvarioPrefs> (native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ReferrerEventType = p0;
		}
#pragma warning restore 0169

		static IntPtr id_getReferrerEventType;
		static IntPtr id_setReferrerEventType_Ljava_lang_String_;
		/// <summary>
		/// Same string property pattern, bound to getReferrerEventType and setReferrerEventType.
		/// </summary>
		public virtual unsafe string ReferrerEventType {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.renvario']/class[@name='RenvarioPrefs']/method[@name='getReferrerEventType' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getReferrerEventType", "()Ljava/lang/String;", "GetGetReferrerEventTypeHandler")]
			get {
				if (id_getReferrerEventType == IntPtr.Zero)
					id_getReferrerEventType = JNIEnv.GetMethodID (class_ref, "getReferrerEventType", "()Ljava/lang/String;");
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getReferrerEventType), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, id_getReferrerEventType), JniHandleOwnership.TransferLocalRef);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.renvario']/class[@name='RenvarioPrefs']/method[@name='setReferrerEventType' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[global::Android.Runtime.Register ("setReferrerEventType", "(Ljava/lang/String;)V", "GetSetReferrerEventType_Ljava_lang_String_Handler")]
			set {
				if (id_setReferrerEventType_Ljava_lang_String_ == IntPtr.Zero)
					id_setReferrerEventType_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setReferrerEventType", "(Ljava/lang/String;)V");
				IntPtr native_value = JNIEnv.NewString (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setReferrerEventType_Ljava_lang_String_, new JValue (native_value));
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, id_setReferrerEventType_Ljava_lang_String_, new JValue (native_value));
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// Cached delegate for the no-argument getSenderId callback; the one-argument overload
		/// further down has its own delegate and ID.
		/// </summary>
		static Delegate cb_getSenderId;
#pragma warning disable 0169
		static Delegate GetGetSenderIdHandler ()
		{
			if (cb_getSenderId == null)
				cb_getSenderId = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSenderId);
			return cb_getSenderId;
		}

		static IntPtr n_GetSenderId (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Renvario.RenvarioPrefs __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.RenvarioPrefs> (native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.SenderId);
		}
#pragma warning restore 0169

		static Delegate cb_setSenderId_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetSenderId_Ljava_lang_String_Handler ()
		{
			if (cb_setSenderId_Ljava_lang_String_ == null)
				cb_setSenderId_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetSenderId_Ljava_lang_String_);
			return cb_setSenderId_Ljava_lang_String_;
		}

		static void n_SetSenderId_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Renvario.RenvarioPrefs __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.RenvarioPrefs> (native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SenderId = p0;
		}
#pragma warning restore 0169

		static IntPtr id_getSenderId;
		static IntPtr id_setSenderId_Ljava_lang_String_;
		/// <summary>
		/// Wraps the no-argument getSenderId and the one-argument setSenderId; Java also has
		/// overloads with other arity, bound separately below.
		/// </summary>
		public virtual unsafe string SenderId {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.renvario']/class[@name='RenvarioPrefs']/method[@name='getSenderId' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getSenderId", "()Ljava/lang/String;", "GetGetSenderIdHandler")]
			get {
				if (id_getSenderId == IntPtr.Zero)
					id_getSenderId = JNIEnv.GetMethodID (class_ref, "getSenderId", "()Ljava/lang/String;");
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getSenderId), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, id_getSenderId), JniHandleOwnership.TransferLocalRef);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.renvario']/class[@name='RenvarioPrefs']/method[@name='setSenderId' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[global::Android.Runtime.Register ("setSenderId", "(Ljava/lang/String;)V", "GetSetSenderId_Ljava_lang_String_Handler")]
			set {
				if (id_setSenderId_Ljava_lang_String_ == IntPtr.Zero)
					id_setSenderId_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setSenderId", "(Ljava/lang/String;)V");
				IntPtr native_value = JNIEnv.NewString (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setSenderId_Ljava_lang_String_, new JValue (native_value));
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, id_setSenderId_Ljava_lang_String_, new JValue (native_value));
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// Delegate for getSenderId(String); the _Ljava_lang_String_ suffix keeps it apart from
		/// cb_getSenderId, since Java tells these two overloads apart only by signature.
		/// </summary>
		static Delegate cb_getSenderId_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetGetSenderId_Ljava_lang_String_Handler ()
		{
			if (cb_getSenderId_Ljava_lang_String_ == null)
				cb_getSenderId_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetSenderId_Ljava_lang_String_);
			return cb_getSenderId_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts the Java argument to a managed string without taking its reference, calls the
		/// virtual GetSenderId, and returns the result as a new Java string.
		/// </summary>
		static IntPtr n_GetSenderId_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Renvario.RenvarioPrefs __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.RenvarioPrefs> (native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.NewString (__this.GetSenderId (p0));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for the (Ljava/lang/String;)Ljava/lang/String; overload; it differs from
		/// id_getSenderId only in signature.
		/// </summary>
		static IntPtr id_getSenderId_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.renvario']/class[@name='RenvarioPrefs']/method[@name='getSenderId' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("getSenderId", "(Ljava/lang/String;)Ljava/lang/String;", "GetGetSenderId_Ljava_lang_String_Handler")]
		public virtual unsafe string GetSenderId (string p0)
		{
			if (id_getSenderId_Ljava_lang_String_ == IntPtr.Zero)
				id_getSenderId_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "getSenderId", "(Ljava/lang/String;)Ljava/lang/String;");
			// The argument's Java string must outlive the call, so it is released only after the
			// result has been read.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			string __ret;
			if (GetType () == ThresholdType)
				__ret = JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getSenderId_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			else
				__ret = JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, id_getSenderId_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			// Deleted after GetString has already consumed the result, so the local reference is
			// freed in both branches before returning.
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		/// <summary>
		/// Cached delegate for the resetPrefs callback.
		/// </summary>
		static Delegate cb_resetPrefs;
#pragma warning disable 0169
		static Delegate GetResetPrefsHandler ()
		{
			if (cb_resetPrefs == null)
				cb_resetPrefs = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_ResetPrefs);
			return cb_resetPrefs;
		}

		/// <summary>
		/// Java-side entry for resetPrefs; it finds the managed peer and calls the virtual
		/// ResetPrefs so a subclass override runs.
		/// </summary>
		static void n_ResetPrefs (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Renvario.RenvarioPrefs __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.RenvarioPrefs> (native__this, JniHandleOwnership.DoNotTransfer);
			__this.ResetPrefs ();
		}
#pragma warning restore 0169

		static IntPtr id_resetPrefs;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.renvario']/class[@name='RenvarioPrefs']/method[@name='resetPrefs' and count(parameter)=0]"
		[global::Android.Runtime.Register ("resetPrefs", "()V", "GetResetPrefsHandler")]
		public virtual unsafe void ResetPrefs ()
		{
			if (id_resetPrefs == IntPtr.Zero)
				id_resetPrefs = JNIEnv.GetMethodID (class_ref, "resetPrefs", "()V");
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_resetPrefs);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, id_resetPrefs);
		}

		/// <summary>
		/// Delegate for the two-string setSenderId overload, kept separate from the one-argument
		/// setter's delegate.
		/// </summary>
		static Delegate cb_setSenderId_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetSenderId_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_setSenderId_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_setSenderId_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetSenderId_Ljava_lang_String_Ljava_lang_String_);
			return cb_setSenderId_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Both Java string arguments are read without taking their references, then passed in the
		/// same order to the virtual SetSenderId.
		/// </summary>
		static void n_SetSenderId_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Renvario.RenvarioPrefs __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.RenvarioPrefs> (native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.SetSenderId (p0, p1);
		}
#pragma warning restore 0169

		static IntPtr id_setSenderId_Ljava_lang_String_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.renvario']/class[@name='RenvarioPrefs']/method[@name='setSenderId' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("setSenderId", "(Ljava/lang/String;Ljava/lang/String;)V", "GetSetSenderId_Ljava_lang_String_Ljava_lang_String_Handler")]
		public virtual unsafe void SetSenderId (string p0, string p1)
		{
			if (id_setSenderId_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_setSenderId_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setSenderId", "(Ljava/lang/String;Ljava/lang/String;)V");
			// One local reference is made for each argument, and both stay alive until the call
			// below returns.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_setSenderId_Ljava_lang_String_Ljava_lang_String_, new JValue (native_p0), new JValue (native_p1));
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, id_setSenderId_Ljava_lang_String_Ljava_lang_String_, new JValue (native_p0), new JValue (native_p1));
			// Both local references are deleted after the call, in creation order, whichever
			// branch ran.
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
		}
	}
}
