/*
 * Lets managed code call a Java object that implements com/renvario/unity/IUnitTestsDriver, and
 * lets Java call a managed implementation of the same interface. Outbound calls go through the
 * public instance methods. Each one looks up its JNI method ID on the object's class the first
 * time it runs, packs its arguments into JValue slots and invokes the method through JNIEnv.
 * Inbound calls arrive at the static n_ methods, whose delegates the Get...Handler methods build
 * and cache in the static cb_ fields; each n_ method turns the raw handles into managed wrappers
 * and forwards to the interface method. The constructor checks the handle and keeps a global
 * reference to the object's class, which every method ID lookup uses until Dispose releases it.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;


namespace Com.Renvario.Unity {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.renvario.unity']/interface[@name='IUnitTestsDriver']"
	[global::Android.Runtime.RegisterAttribute ("com/renvario/unity/IUnitTestsDriver", DoNotGenerateAcw=true)]
	internal class IUnitTestsDriverInvoker : global::Java.Lang.Object, global::Com.Renvario.Unity.IUnitTestsDriver {

		/// <summary>
		/// Global reference to the runtime class of the wrapped object, taken in the constructor
		/// and used for every GetMethodID lookup. Dispose deletes it and sets it back to
		/// IntPtr.Zero.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Each Java method has a pair of fields. The static cb_ field holds the inbound delegate,
		/// created once and shared by all instances. The instance id_ field holds the JNI method
		/// ID; IntPtr.Zero means it has not been looked up yet, so the first call on each instance
		/// pays for the lookup.
		/// </summary>
		static Delegate cb_run;
		IntPtr id_run;
		static Delegate cb_setActivity_Landroid_app_Activity_;
		IntPtr id_setActivity_Landroid_app_Activity_;
		static Delegate cb_setApiKey_Ljava_lang_String_;
		IntPtr id_setApiKey_Ljava_lang_String_;
		static Delegate cb_sessionQueueDidReachabilityChanged_Lcom_renvario_session_ISession_Z;
		IntPtr id_sessionQueueDidReachabilityChanged_Lcom_renvario_session_ISession_Z;
		static Delegate cb_sessionQueueDidResume_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_;
		IntPtr id_sessionQueueDidResume_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_;
		static Delegate cb_sessionQueueDidStart_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_;
		IntPtr id_sessionQueueDidStart_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_;
		static Delegate cb_sessionQueueDidStop_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_;
		IntPtr id_sessionQueueDidStop_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_;
		static Delegate cb_sessionQueueMessageAdded_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_;
		IntPtr id_sessionQueueMessageAdded_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_;
		static Delegate cb_sessionQueueMessageRemoved_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_;
		IntPtr id_sessionQueueMessageRemoved_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_;
		static Delegate cb_sessionQueueMessageStatusChanged_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_;
		IntPtr id_sessionQueueMessageStatusChanged_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_;
		/// <summary>
		/// Reference to the interface class, looked up once when the type is first initialised.
		/// Validate uses it only for the instance-of check, while method lookups use the per-object
		/// class_ref.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass ("com/renvario/unity/IUnitTestsDriver");

		/// <summary>
		/// Maps a JNI handle to its managed IUnitTestsDriver wrapper. transfer tells the runtime
		/// whether it takes over the caller's reference or must leave it alone.
		/// </summary>
		public static new global::Com.Renvario.Unity.IUnitTestsDriver GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Renvario.Unity.IUnitTestsDriver> (handle, transfer);
		}

		/// <summary>
		/// Runs inside the base-constructor argument, so a handle whose Java object does not
		/// implement the interface is rejected before any wrapper state exists. The exception text
		/// names the object's real Java class next to the expected interface name. On success the
		/// handle is returned unchanged so it can be passed straight to the base constructor.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.renvario.unity.IUnitTestsDriver"));
			return handle;
		}

		/// <summary>
		/// Releases the class reference before the base object gives up its own handle. Resetting
		/// the field to zero means a repeated Dispose finds IntPtr.Zero and does not delete the
		/// same global reference twice.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// The base constructor takes the handle according to transfer, and then Handle is read
		/// back here. GetObjectClass returns a local reference that is only valid in the current
		/// JNI frame. It is promoted to a global reference so class_ref stays usable for later
		/// method lookups on any call, and the local reference is deleted so it does not pile up in
		/// the local reference table.
		/// </summary>
		public IUnitTestsDriverInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Gives the base Java.Lang.Object the class_ref from the constructor as the Java class
		/// this wrapper works against.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return this.class_ref; }
		}

		/// <summary>
		/// Gives the base Java.Lang.Object the invoker type as the managed type paired with
		/// class_ref.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (IUnitTestsDriverInvoker); }
		}

		/// <summary>
		/// Wraps n_Run in a delegate through JNINativeWrapper.CreateDelegate the first time it is
		/// asked for, then returns the cached delegate from cb_run on every later request. The
		/// delegate type Action&lt;IntPtr, IntPtr&gt; must match n_Run's parameters: the JNI
		/// environment and the Java 'this'.
		/// </summary>
		static Delegate GetRunHandler ()
		{
			if (cb_run == null)
				cb_run = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Run);
			return cb_run;
		}

		/// <summary>
		/// Entry point for a Java call to run(). The jnienv argument is not used. The 'this' handle
		/// belongs to the caller's JNI frame, so DoNotTransfer keeps the runtime from deleting it
		/// while it finds the managed object to call Run on.
		/// </summary>
		static void n_Run (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Renvario.Unity.IUnitTestsDriver __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.Unity.IUnitTestsDriver> (native__this, JniHandleOwnership.DoNotTransfer); 
			__this.Run ();
		}

		/// <summary>
		/// Signature ()V means no arguments and no return value. The method ID is cached in id_run
		/// after the first lookup, and the call is made on this wrapper's Handle.
		/// </summary>
		public void Run ()
		{
			if (id_run == IntPtr.Zero)
				id_run = JNIEnv.GetMethodID (class_ref, "run", "()V");
			JNIEnv.CallVoidMethod (Handle, id_run);
		}

		/// <summary>
		/// Delegate type Func&lt;IntPtr, IntPtr, IntPtr, IntPtr&gt; matches n_SetActivity:
		/// environment, this and the activity handle in, and a JNI handle out for the returned
		/// driver.
		/// </summary>
		static Delegate GetSetActivity_Landroid_app_Activity_Handler ()
		{
			if (cb_setActivity_Landroid_app_Activity_ == null)
				cb_setActivity_Landroid_app_Activity_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetActivity_Landroid_app_Activity_);
			return cb_setActivity_Landroid_app_Activity_;
		}

		/// <summary>
		/// Both incoming handles are borrowed, so they are wrapped with DoNotTransfer. The managed
		/// SetActivity result is turned back into a local JNI handle, so Java receives the object
		/// the implementation returned.
		/// </summary>
		static IntPtr n_SetActivity_Landroid_app_Activity_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Renvario.Unity.IUnitTestsDriver __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.Unity.IUnitTestsDriver> (native__this, JniHandleOwnership.DoNotTransfer); 
			global::Android.App.Activity p0 = global::Java.Lang.Object.GetObject<global::Android.App.Activity> (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetActivity (p0));
			return __ret;
		}

		/// <summary>
		/// Per the signature, the method takes an android.app.Activity and returns an
		/// IUnitTestsDriver. CallObjectMethod hands back a new local reference, and
		/// TransferLocalRef gives it to the returned wrapper, which is why nothing here deletes it.
		/// </summary>
		public global::Com.Renvario.Unity.IUnitTestsDriver SetActivity (global::Android.App.Activity p0)
		{
			if (id_setActivity_Landroid_app_Activity_ == IntPtr.Zero)
				id_setActivity_Landroid_app_Activity_ = JNIEnv.GetMethodID (class_ref, "setActivity", "(Landroid/app/Activity;)Lcom/renvario/unity/IUnitTestsDriver;");
			global::Com.Renvario.Unity.IUnitTestsDriver __ret = global::Java.Lang.Object.GetObject<global::Com.Renvario.Unity.IUnitTestsDriver> (JNIEnv.CallObjectMethod  (Handle, id_setActivity_Landroid_app_Activity_, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
			return __ret;
		}

		/// <summary>
		/// Lazily creates and caches the inbound delegate for setApiKey. Its shape matches
		/// n_SetApiKey: three handles in and one handle out.
		/// </summary>
		static Delegate GetSetApiKey_Ljava_lang_String_Handler ()
		{
			if (cb_setApiKey_Ljava_lang_String_ == null)
				cb_setApiKey_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetApiKey_Ljava_lang_String_);
			return cb_setApiKey_Ljava_lang_String_;
		}

		/// <summary>
		/// Reads the Java string into a managed string without taking over the caller's reference.
		/// The driver returned by the managed SetApiKey is sent back to Java as a local handle.
		/// </summary>
		static IntPtr n_SetApiKey_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Renvario.Unity.IUnitTestsDriver __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.Unity.IUnitTestsDriver> (native__this, JniHandleOwnership.DoNotTransfer); 
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetApiKey (p0));
			return __ret;
		}

		/// <summary>
		/// The managed string has to become a Java string before it can be passed. native_p0 is a
		/// local reference created only for this call, and it is deleted once the call has returned
		/// and the result has been wrapped.
		/// </summary>
		public global::Com.Renvario.Unity.IUnitTestsDriver SetApiKey (string p0)
		{
			if (id_setApiKey_Ljava_lang_String_ == IntPtr.Zero)
				id_setApiKey_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setApiKey", "(Ljava/lang/String;)Lcom/renvario/unity/IUnitTestsDriver;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			global::Com.Renvario.Unity.IUnitTestsDriver __ret = global::Java.Lang.Object.GetObject<global::Com.Renvario.Unity.IUnitTestsDriver> (JNIEnv.CallObjectMethod  (Handle, id_setApiKey_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		/// <summary>
		/// Delegate shape Action&lt;IntPtr, IntPtr, IntPtr, bool&gt; carries the session handle and
		/// the Java boolean (signature letter Z) as a plain bool.
		/// </summary>
		static Delegate GetSessionQueueDidReachabilityChanged_Lcom_renvario_session_ISession_ZHandler ()
		{
			if (cb_sessionQueueDidReachabilityChanged_Lcom_renvario_session_ISession_Z == null)
				cb_sessionQueueDidReachabilityChanged_Lcom_renvario_session_ISession_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, bool>) n_SessionQueueDidReachabilityChanged_Lcom_renvario_session_ISession_Z);
			return cb_sessionQueueDidReachabilityChanged_Lcom_renvario_session_ISession_Z;
		}

		/// <summary>
		/// The session handle is borrowed from the caller, so it is wrapped with DoNotTransfer. The
		/// boolean needs no conversion and is forwarded as it is.
		/// </summary>
		static void n_SessionQueueDidReachabilityChanged_Lcom_renvario_session_ISession_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
		{
			global::Com.Renvario.Unity.IUnitTestsDriver __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.Unity.IUnitTestsDriver> (native__this, JniHandleOwnership.DoNotTransfer); 
			global::Com.Renvario.Session.ISession p0 = global::Java.Lang.Object.GetObject<global::Com.Renvario.Session.ISession> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SessionQueueDidReachabilityChanged (p0, p1);
		}

		/// <summary>
		/// The signature (Lcom/renvario/session/ISession;Z)V takes a session and a boolean and
		/// returns nothing. The JValue slots must follow that order, with the session in slot 0 and
		/// the flag in slot 1, or the Java side receives mismatched arguments.
		/// </summary>
		public void SessionQueueDidReachabilityChanged (global::Com.Renvario.Session.ISession p0, bool p1)
		{
			if (id_sessionQueueDidReachabilityChanged_Lcom_renvario_session_ISession_Z == IntPtr.Zero)
				id_sessionQueueDidReachabilityChanged_Lcom_renvario_session_ISession_Z = JNIEnv.GetMethodID (class_ref, "sessionQueueDidReachabilityChanged", "(Lcom/renvario/session/ISession;Z)V");
			JValue[] __args = new JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			JNIEnv.CallVoidMethod  (Handle, id_sessionQueueDidReachabilityChanged_Lcom_renvario_session_ISession_Z, __args);
		}

		/// <summary>
		/// Caches the inbound delegate for sessionQueueDidResume. It takes two object handles, a
		/// session and a queue, and returns nothing.
		/// </summary>
		static Delegate GetSessionQueueDidResume_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_Handler ()
		{
			if (cb_sessionQueueDidResume_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_ == null)
				cb_sessionQueueDidResume_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SessionQueueDidResume_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_);
			return cb_sessionQueueDidResume_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_;
		}

		/// <summary>
		/// Wraps the session and the IKTQueue handle as borrowed references before forwarding both
		/// to the managed implementation.
		/// </summary>
		static void n_SessionQueueDidResume_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Renvario.Unity.IUnitTestsDriver __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.Unity.IUnitTestsDriver> (native__this, JniHandleOwnership.DoNotTransfer); 
			global::Com.Renvario.Session.ISession p0 = global::Java.Lang.Object.GetObject<global::Com.Renvario.Session.ISession> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Renvario.Queue.IKTQueue p1 = global::Java.Lang.Object.GetObject<global::Com.Renvario.Queue.IKTQueue> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.SessionQueueDidResume (p0, p1);
		}

		/// <summary>
		/// Passes a session and an IKTQueue in the order the signature declares them. The method ID
		/// is resolved once per instance against class_ref.
		/// </summary>
		public void SessionQueueDidResume (global::Com.Renvario.Session.ISession p0, global::Com.Renvario.Queue.IKTQueue p1)
		{
			if (id_sessionQueueDidResume_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_ == IntPtr.Zero)
				id_sessionQueueDidResume_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_ = JNIEnv.GetMethodID (class_ref, "sessionQueueDidResume", "(Lcom/renvario/session/ISession;Lcom/renvario/queue/IKTQueue;)V");
			JValue[] __args = new JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			JNIEnv.CallVoidMethod  (Handle, id_sessionQueueDidResume_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_, __args);
		}

		/// <summary>
		/// The same delegate caching as for resume, but bound to n_SessionQueueDidStart.
		/// </summary>
		static Delegate GetSessionQueueDidStart_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_Handler ()
		{
			if (cb_sessionQueueDidStart_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_ == null)
				cb_sessionQueueDidStart_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SessionQueueDidStart_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_);
			return cb_sessionQueueDidStart_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_;
		}

		/// <summary>
		/// Inbound start notification. Both object handles stay owned by the Java caller, so they
		/// are wrapped with DoNotTransfer.
		/// </summary>
		static void n_SessionQueueDidStart_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Renvario.Unity.IUnitTestsDriver __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.Unity.IUnitTestsDriver> (native__this, JniHandleOwnership.DoNotTransfer); 
			global::Com.Renvario.Session.ISession p0 = global::Java.Lang.Object.GetObject<global::Com.Renvario.Session.ISession> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Renvario.Queue.IKTQueue p1 = global::Java.Lang.Object.GetObject<global::Com.Renvario.Queue.IKTQueue> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.SessionQueueDidStart (p0, p1);
		}

		/// <summary>
		/// Calls sessionQueueDidStart on the Java object, with the session in slot 0 and the queue
		/// in slot 1 to match the declared signature.
		/// </summary>
		public void SessionQueueDidStart (global::Com.Renvario.Session.ISession p0, global::Com.Renvario.Queue.IKTQueue p1)
		{
			if (id_sessionQueueDidStart_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_ == IntPtr.Zero)
				id_sessionQueueDidStart_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_ = JNIEnv.GetMethodID (class_ref, "sessionQueueDidStart", "(Lcom/renvario/session/ISession;Lcom/renvario/queue/IKTQueue;)V");
			JValue[] __args = new JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			JNIEnv.CallVoidMethod  (Handle, id_sessionQueueDidStart_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_, __args);
		}

		/// <summary>
		/// Caches the inbound delegate for the stop notification. It has the same shape as start
		/// and resume.
		/// </summary>
		static Delegate GetSessionQueueDidStop_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_Handler ()
		{
			if (cb_sessionQueueDidStop_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_ == null)
				cb_sessionQueueDidStop_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SessionQueueDidStop_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_);
			return cb_sessionQueueDidStop_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_;
		}

		/// <summary>
		/// Inbound stop notification. Both handles are borrowed from the caller, then passed on to
		/// the managed SessionQueueDidStop.
		/// </summary>
		static void n_SessionQueueDidStop_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Renvario.Unity.IUnitTestsDriver __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.Unity.IUnitTestsDriver> (native__this, JniHandleOwnership.DoNotTransfer); 
			global::Com.Renvario.Session.ISession p0 = global::Java.Lang.Object.GetObject<global::Com.Renvario.Session.ISession> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Renvario.Queue.IKTQueue p1 = global::Java.Lang.Object.GetObject<global::Com.Renvario.Queue.IKTQueue> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.SessionQueueDidStop (p0, p1);
		}

		/// <summary>
		/// Calls sessionQueueDidStop on the Java object, using the same argument order and lazy
		/// method ID lookup as start and resume.
		/// </summary>
		public void SessionQueueDidStop (global::Com.Renvario.Session.ISession p0, global::Com.Renvario.Queue.IKTQueue p1)
		{
			if (id_sessionQueueDidStop_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_ == IntPtr.Zero)
				id_sessionQueueDidStop_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_ = JNIEnv.GetMethodID (class_ref, "sessionQueueDidStop", "(Lcom/renvario/session/ISession;Lcom/renvario/queue/IKTQueue;)V");
			JValue[] __args = new JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			JNIEnv.CallVoidMethod  (Handle, id_sessionQueueDidStop_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_, __args);
		}

		/// <summary>
		/// From here on, the three message callbacks take a session and a
		/// com/renvario/queue/Message instead of a queue. This one caches the delegate for
		/// sessionQueueMessageAdded.
		/// </summary>
		static Delegate GetSessionQueueMessageAdded_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_Handler ()
		{
			if (cb_sessionQueueMessageAdded_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_ == null)
				cb_sessionQueueMessageAdded_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SessionQueueMessageAdded_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_);
			return cb_sessionQueueMessageAdded_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_;
		}

		/// <summary>
		/// Wraps the session and Message handles without taking ownership, then forwards them to
		/// SessionQueueMessageAdded.
		/// </summary>
		static void n_SessionQueueMessageAdded_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Renvario.Unity.IUnitTestsDriver __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.Unity.IUnitTestsDriver> (native__this, JniHandleOwnership.DoNotTransfer); 
			global::Com.Renvario.Session.ISession p0 = global::Java.Lang.Object.GetObject<global::Com.Renvario.Session.ISession> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Renvario.Queue.Message p1 = global::Java.Lang.Object.GetObject<global::Com.Renvario.Queue.Message> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.SessionQueueMessageAdded (p0, p1);
		}

		/// <summary>
		/// Calls sessionQueueMessageAdded on the Java object, with the Message in slot 1 as the
		/// signature declares.
		/// </summary>
		public void SessionQueueMessageAdded (global::Com.Renvario.Session.ISession p0, global::Com.Renvario.Queue.Message p1)
		{
			if (id_sessionQueueMessageAdded_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_ == IntPtr.Zero)
				id_sessionQueueMessageAdded_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_ = JNIEnv.GetMethodID (class_ref, "sessionQueueMessageAdded", "(Lcom/renvario/session/ISession;Lcom/renvario/queue/Message;)V");
			JValue[] __args = new JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			JNIEnv.CallVoidMethod  (Handle, id_sessionQueueMessageAdded_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_, __args);
		}

		/// <summary>
		/// Caches the inbound delegate for the message-removed callback.
		/// </summary>
		static Delegate GetSessionQueueMessageRemoved_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_Handler ()
		{
			if (cb_sessionQueueMessageRemoved_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_ == null)
				cb_sessionQueueMessageRemoved_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SessionQueueMessageRemoved_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_);
			return cb_sessionQueueMessageRemoved_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_;
		}

		/// <summary>
		/// Inbound removal notification. Both handles are borrowed from the caller's JNI frame.
		/// </summary>
		static void n_SessionQueueMessageRemoved_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Renvario.Unity.IUnitTestsDriver __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.Unity.IUnitTestsDriver> (native__this, JniHandleOwnership.DoNotTransfer); 
			global::Com.Renvario.Session.ISession p0 = global::Java.Lang.Object.GetObject<global::Com.Renvario.Session.ISession> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Renvario.Queue.Message p1 = global::Java.Lang.Object.GetObject<global::Com.Renvario.Queue.Message> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.SessionQueueMessageRemoved (p0, p1);
		}

		/// <summary>
		/// Calls sessionQueueMessageRemoved on the Java object, with the session first and then the
		/// Message, returning void.
		/// </summary>
		public void SessionQueueMessageRemoved (global::Com.Renvario.Session.ISession p0, global::Com.Renvario.Queue.Message p1)
		{
			if (id_sessionQueueMessageRemoved_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_ == IntPtr.Zero)
				id_sessionQueueMessageRemoved_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_ = JNIEnv.GetMethodID (class_ref, "sessionQueueMessageRemoved", "(Lcom/renvario/session/ISession;Lcom/renvario/queue/Message;)V");
			JValue[] __args = new JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			JNIEnv.CallVoidMethod  (Handle, id_sessionQueueMessageRemoved_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_, __args);
		}

		/// <summary>
		/// Caches the inbound delegate for the message status callback, the last of the queue
		/// callbacks.
		/// </summary>
		static Delegate GetSessionQueueMessageStatusChanged_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_Handler ()
		{
			if (cb_sessionQueueMessageStatusChanged_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_ == null)
				cb_sessionQueueMessageStatusChanged_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SessionQueueMessageStatusChanged_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_);
			return cb_sessionQueueMessageStatusChanged_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_;
		}

		/// <summary>
		/// Inbound status-change notification. It wraps the borrowed session and Message handles
		/// and forwards them to the managed implementation.
		/// </summary>
		static void n_SessionQueueMessageStatusChanged_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Renvario.Unity.IUnitTestsDriver __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.Unity.IUnitTestsDriver> (native__this, JniHandleOwnership.DoNotTransfer); 
			global::Com.Renvario.Session.ISession p0 = global::Java.Lang.Object.GetObject<global::Com.Renvario.Session.ISession> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Renvario.Queue.Message p1 = global::Java.Lang.Object.GetObject<global::Com.Renvario.Queue.Message> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.SessionQueueMessageStatusChanged (p0, p1);
		}

		/// <summary>
		/// Calls sessionQueueMessageStatusChanged on the Java object, with its method ID cached in
		/// its own id_ field after the first call.
		/// </summary>
		public void SessionQueueMessageStatusChanged (global::Com.Renvario.Session.ISession p0, global::Com.Renvario.Queue.Message p1)
		{
			if (id_sessionQueueMessageStatusChanged_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_ == IntPtr.Zero)
				id_sessionQueueMessageStatusChanged_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_ = JNIEnv.GetMethodID (class_ref, "sessionQueueMessageStatusChanged", "(Lcom/renvario/session/ISession;Lcom/renvario/queue/Message;)V");
			JValue[] __args = new JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			JNIEnv.CallVoidMethod  (Handle, id_sessionQueueMessageStatusChanged_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_, __args);
		}

	}
}
