/*
 * Wraps a Java object that implements the Java ISessionListener interface, so managed code can
 * call it through the C# interface, and also carries the static entry points Java uses to reach
 * managed implementations. The static constructor-time lookup finds the interface class, and
 * Validate checks that a handle is an instance of it before the wrapper takes that handle. In the
 * outgoing direction, each interface method looks up and caches a JNI method ID on the object's
 * own class, packs its two arguments into JValues and calls the Java method. In the incoming
 * direction, each n_ method turns raw JNI handles back into managed objects and calls the
 * same-named interface method on the managed listener.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;


namespace Com.Renvario.Session

{
	/// <summary>
	/// DoNotGenerateAcw=true tells the build not to create a Java wrapper class for this type; it
	/// is mapped to the existing Java interface name instead.
	/// </summary>
	[global::Android.Runtime.Register ("com/renvario/session/ISessionListener", DoNotGenerateAcw=true)]
	internal class ISessionListenerInvoker : Java.Lang.Object, ISessionListener {

		/// <summary>
		/// Global reference to the wrapped object's class, owned by this instance. It is created in
		/// the constructor, used for method ID lookups and as ThresholdClass, and released in
		/// Dispose.
		/// </summary>
		private IntPtr class_ref;

		/// <summary>
		/// Resolved once, when the type is initialised, and shared by all instances; only Validate
		/// reads it.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass ("com/renvario/session/ISessionListener");

		/// <summary>
		/// Returns the managed peer for a Java handle, creating a wrapper when needed. transfer
		/// states whether the caller's reference passes to that wrapper.
		/// </summary>
		public static ISessionListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return Java.Lang.Object.GetObject<ISessionListener> (handle, transfer);
		}

		/// <summary>
		/// Runs as the argument to the base constructor, so a handle of the wrong Java type throws
		/// InvalidCastException before any wrapper takes ownership of it. The message names the
		/// actual Java class of the instance.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
				            JNIEnv.GetClassNameFromInstance (handle), "com.renvario.session.ISessionListener"));
			return handle;
		}

		/// <summary>
		/// Releases the class reference before calling the base Dispose.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			// Zeroing the field after the delete means a second Dispose call skips DeleteGlobalRef
			// instead of freeing the same reference twice.
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// Validate runs before the base constructor stores the handle, so the class lookup below
		/// always sees an instance of the listener interface.
		/// </summary>
		public ISessionListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference, which lasts only for the current JNI
			// frame. It is promoted to a global reference so that later method ID lookups can use
			// it, and the local reference is then deleted so it does not pile up.
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}
		
		/// <summary>
		/// Supplies the class captured in the constructor, which is the concrete class of the
		/// wrapped object rather than the interface class.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return this.class_ref; }
		}

		/// <summary>
		/// Reports this wrapper type, paired with ThresholdClass above.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (ISessionListenerInvoker); }
		}


			/// <summary>
			/// Cached native-callable delegate for the reachability callback; it is shared across
			/// instances because it is static.
			/// </summary>
			static Delegate cb_sessionQueueDidReachabilityChanged_Lcom_renvario_session_ISession_Z;
			#pragma warning disable 0169
			/// <summary>
			/// Returns the cached delegate, creating it on the first call.
			/// JNINativeWrapper.CreateDelegate wraps n_SessionQueueDidReachabilityChanged with the
			/// Action&lt;IntPtr, IntPtr, IntPtr, bool&gt; shape that matches the JNI arguments:
			/// environment, this, session, boolean.
			/// </summary>
			static Delegate GetSessionQueueDidReachabilityChanged_Lcom_renvario_session_ISession_ZHandler ()
			{
				if (cb_sessionQueueDidReachabilityChanged_Lcom_renvario_session_ISession_Z == null)
					cb_sessionQueueDidReachabilityChanged_Lcom_renvario_session_ISession_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, bool>) n_SessionQueueDidReachabilityChanged_Lcom_renvario_session_ISession_Z);
				return cb_sessionQueueDidReachabilityChanged_Lcom_renvario_session_ISession_Z;
			}

			/// <summary>
			/// Entry point when Java calls the interface method on a managed implementation. It
			/// maps native__this and native_p0 to managed objects and forwards to them; on an
			/// ISessionListenerImplementor this raises SessionQueueDidReachabilityChangedHandler.
			/// DoNotTransfer leaves ownership of the incoming references with the caller, so none
			/// are deleted here.
			/// </summary>
			static void n_SessionQueueDidReachabilityChanged_Lcom_renvario_session_ISession_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
			{
				global::Com.Renvario.Session.ISessionListener __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.Session.ISessionListener> (native__this, JniHandleOwnership.DoNotTransfer);
				global::Com.Renvario.Session.ISession p0 = global::Java.Lang.Object.GetObject<global::Com.Renvario.Session.ISession> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.SessionQueueDidReachabilityChanged (p0, p1);
			}
#pragma warning restore 0169

			/// <summary>
			/// Per-instance cache of the method ID; IntPtr.Zero means it has not been looked up
			/// yet.
			/// </summary>
			IntPtr id_sessionQueueDidReachabilityChanged_Lcom_renvario_session_ISession_Z;
			/// <summary>
			/// Calls the Java method on the wrapped object. In
			/// "(Lcom/renvario/session/ISession;Z)V", Z is a boolean parameter and V a void return,
			/// which is why CallVoidMethod is used and the result is discarded.
			/// </summary>
			public void SessionQueueDidReachabilityChanged (global::Com.Renvario.Session.ISession p0, bool p1)
			{
				if (id_sessionQueueDidReachabilityChanged_Lcom_renvario_session_ISession_Z == IntPtr.Zero)
					id_sessionQueueDidReachabilityChanged_Lcom_renvario_session_ISession_Z = JNIEnv.GetMethodID (class_ref, "sessionQueueDidReachabilityChanged", "(Lcom/renvario/session/ISession;Z)V");
				// The two JValues follow the signature order: p0 in slot 0 and p1 in slot 1.
				// Swapping them would pass values of the wrong types to Java.
				JValue[] __args = new JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_sessionQueueDidReachabilityChanged_Lcom_renvario_session_ISession_Z, __args);
			}

			/// <summary>
			/// Cached delegate for the resume callback; it has four IntPtr parameters because both
			/// arguments are object references.
			/// </summary>
			static Delegate cb_sessionQueueDidResume_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_;
			#pragma warning disable 0169
			/// <summary>
			/// Creates the delegate on the first call only and reuses it afterwards.
			/// </summary>
			static Delegate GetSessionQueueDidResume_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_Handler ()
			{
				if (cb_sessionQueueDidResume_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_ == null)
					cb_sessionQueueDidResume_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SessionQueueDidResume_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_);
				return cb_sessionQueueDidResume_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_;
			}

			/// <summary>
			/// Maps the session and IKTQueue handles to managed objects without taking ownership,
			/// then calls SessionQueueDidResume on the managed listener.
			/// </summary>
			static void n_SessionQueueDidResume_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
			{
				global::Com.Renvario.Session.ISessionListener __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.Session.ISessionListener> (native__this, JniHandleOwnership.DoNotTransfer);
				global::Com.Renvario.Session.ISession p0 = global::Java.Lang.Object.GetObject<global::Com.Renvario.Session.ISession> (native_p0, JniHandleOwnership.DoNotTransfer);
				global::Com.Renvario.Queue.IKTQueue p1 = global::Java.Lang.Object.GetObject<global::Com.Renvario.Queue.IKTQueue> (native_p1, JniHandleOwnership.DoNotTransfer);
				__this.SessionQueueDidResume (p0, p1);
			}
#pragma warning restore 0169

			/// <summary>
			/// Method ID cache for sessionQueueDidResume, filled on the first call.
			/// </summary>
			IntPtr id_sessionQueueDidResume_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_;
			/// <summary>
			/// The signature "(Lcom/renvario/session/ISession;Lcom/renvario/queue/IKTQueue;)V" must
			/// match the Java declaration exactly, or GetMethodID finds no method.
			/// </summary>
			public void SessionQueueDidResume (global::Com.Renvario.Session.ISession p0, global::Com.Renvario.Queue.IKTQueue p1)
			{
				if (id_sessionQueueDidResume_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_ == IntPtr.Zero)
					id_sessionQueueDidResume_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_ = JNIEnv.GetMethodID (class_ref, "sessionQueueDidResume", "(Lcom/renvario/session/ISession;Lcom/renvario/queue/IKTQueue;)V");
				JValue[] __args = new JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_sessionQueueDidResume_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_, __args);
			}

			/// <summary>
			/// Cached delegate for the start callback, with the same four-handle shape as resume.
			/// </summary>
			static Delegate cb_sessionQueueDidStart_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_;
			#pragma warning disable 0169
			/// <summary>
			/// Returns the delegate, building it once.
			/// </summary>
			static Delegate GetSessionQueueDidStart_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_Handler ()
			{
				if (cb_sessionQueueDidStart_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_ == null)
					cb_sessionQueueDidStart_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SessionQueueDidStart_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_);
				return cb_sessionQueueDidStart_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_;
			}

			/// <summary>
			/// Converts the incoming handles, keeping ownership with the caller, and forwards to
			/// SessionQueueDidStart.
			/// </summary>
			static void n_SessionQueueDidStart_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
			{
				global::Com.Renvario.Session.ISessionListener __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.Session.ISessionListener> (native__this, JniHandleOwnership.DoNotTransfer);
				global::Com.Renvario.Session.ISession p0 = global::Java.Lang.Object.GetObject<global::Com.Renvario.Session.ISession> (native_p0, JniHandleOwnership.DoNotTransfer);
				global::Com.Renvario.Queue.IKTQueue p1 = global::Java.Lang.Object.GetObject<global::Com.Renvario.Queue.IKTQueue> (native_p1, JniHandleOwnership.DoNotTransfer);
				__this.SessionQueueDidStart (p0, p1);
			}
#pragma warning restore 0169

			/// <summary>
			/// Method ID cache for sessionQueueDidStart.
			/// </summary>
			IntPtr id_sessionQueueDidStart_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_;
			/// <summary>
			/// The lookup is on class_ref, the object's concrete class, with the same
			/// session-and-queue signature as resume.
			/// </summary>
			public void SessionQueueDidStart (global::Com.Renvario.Session.ISession p0, global::Com.Renvario.Queue.IKTQueue p1)
			{
				if (id_sessionQueueDidStart_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_ == IntPtr.Zero)
					id_sessionQueueDidStart_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_ = JNIEnv.GetMethodID (class_ref, "sessionQueueDidStart", "(Lcom/renvario/session/ISession;Lcom/renvario/queue/IKTQueue;)V");
				JValue[] __args = new JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_sessionQueueDidStart_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_, __args);
			}

			/// <summary>
			/// Cached delegate for the stop callback.
			/// </summary>
			static Delegate cb_sessionQueueDidStop_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_;
			#pragma warning disable 0169
			/// <summary>
			/// Builds the delegate on the first call only.
			/// </summary>
			static Delegate GetSessionQueueDidStop_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_Handler ()
			{
				if (cb_sessionQueueDidStop_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_ == null)
					cb_sessionQueueDidStop_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SessionQueueDidStop_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_);
				return cb_sessionQueueDidStop_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_;
			}

			/// <summary>
			/// Converts the handles without taking ownership and forwards to SessionQueueDidStop.
			/// </summary>
			static void n_SessionQueueDidStop_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
			{
				global::Com.Renvario.Session.ISessionListener __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.Session.ISessionListener> (native__this, JniHandleOwnership.DoNotTransfer);
				global::Com.Renvario.Session.ISession p0 = global::Java.Lang.Object.GetObject<global::Com.Renvario.Session.ISession> (native_p0, JniHandleOwnership.DoNotTransfer);
				global::Com.Renvario.Queue.IKTQueue p1 = global::Java.Lang.Object.GetObject<global::Com.Renvario.Queue.IKTQueue> (native_p1, JniHandleOwnership.DoNotTransfer);
				__this.SessionQueueDidStop (p0, p1);
			}
#pragma warning restore 0169

			/// <summary>
			/// Method ID cache for sessionQueueDidStop.
			/// </summary>
			IntPtr id_sessionQueueDidStop_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_;
			/// <summary>
			/// Packs session then queue and calls the void Java method.
			/// </summary>
			public void SessionQueueDidStop (global::Com.Renvario.Session.ISession p0, global::Com.Renvario.Queue.IKTQueue p1)
			{
				if (id_sessionQueueDidStop_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_ == IntPtr.Zero)
					id_sessionQueueDidStop_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_ = JNIEnv.GetMethodID (class_ref, "sessionQueueDidStop", "(Lcom/renvario/session/ISession;Lcom/renvario/queue/IKTQueue;)V");
				JValue[] __args = new JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_sessionQueueDidStop_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_, __args);
			}

			/// <summary>
			/// Cached delegate for the message-added callback; its second argument is a Message
			/// reference.
			/// </summary>
			static Delegate cb_sessionQueueMessageAdded_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_;
			#pragma warning disable 0169
			/// <summary>
			/// Builds the delegate on the first call only.
			/// </summary>
			static Delegate GetSessionQueueMessageAdded_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_Handler ()
			{
				if (cb_sessionQueueMessageAdded_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_ == null)
					cb_sessionQueueMessageAdded_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SessionQueueMessageAdded_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_);
				return cb_sessionQueueMessageAdded_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_;
			}

			/// <summary>
			/// Maps the Message handle to its managed wrapper type before forwarding to
			/// SessionQueueMessageAdded.
			/// </summary>
			static void n_SessionQueueMessageAdded_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
			{
				global::Com.Renvario.Session.ISessionListener __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.Session.ISessionListener> (native__this, JniHandleOwnership.DoNotTransfer);
				global::Com.Renvario.Session.ISession p0 = global::Java.Lang.Object.GetObject<global::Com.Renvario.Session.ISession> (native_p0, JniHandleOwnership.DoNotTransfer);
				global::Com.Renvario.Queue.Message p1 = global::Java.Lang.Object.GetObject<global::Com.Renvario.Queue.Message> (native_p1, JniHandleOwnership.DoNotTransfer);
				__this.SessionQueueMessageAdded (p0, p1);
			}
#pragma warning restore 0169

			/// <summary>
			/// Method ID cache for sessionQueueMessageAdded.
			/// </summary>
			IntPtr id_sessionQueueMessageAdded_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_;
			/// <summary>
			/// In the signature "(Lcom/renvario/session/ISession;Lcom/renvario/queue/Message;)V",
			/// the second parameter is the class Message, not an interface.
			/// </summary>
			public void SessionQueueMessageAdded (global::Com.Renvario.Session.ISession p0, global::Com.Renvario.Queue.Message p1)
			{
				if (id_sessionQueueMessageAdded_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_ == IntPtr.Zero)
					id_sessionQueueMessageAdded_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_ = JNIEnv.GetMethodID (class_ref, "sessionQueueMessageAdded", "(Lcom/renvario/session/ISession;Lcom/renvario/queue/Message;)V");
				JValue[] __args = new JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_sessionQueueMessageAdded_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_, __args);
			}

			/// <summary>
			/// Cached delegate for the message-removed callback.
			/// </summary>
			static Delegate cb_sessionQueueMessageRemoved_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_;
			#pragma warning disable 0169
			/// <summary>
			/// Builds the delegate on the first call only.
			/// </summary>
			static Delegate GetSessionQueueMessageRemoved_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_Handler ()
			{
				if (cb_sessionQueueMessageRemoved_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_ == null)
					cb_sessionQueueMessageRemoved_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SessionQueueMessageRemoved_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_);
				return cb_sessionQueueMessageRemoved_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_;
			}

			/// <summary>
			/// Converts the session and Message handles and forwards to SessionQueueMessageRemoved.
			/// </summary>
			static void n_SessionQueueMessageRemoved_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
			{
				global::Com.Renvario.Session.ISessionListener __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.Session.ISessionListener> (native__this, JniHandleOwnership.DoNotTransfer);
				global::Com.Renvario.Session.ISession p0 = global::Java.Lang.Object.GetObject<global::Com.Renvario.Session.ISession> (native_p0, JniHandleOwnership.DoNotTransfer);
				global::Com.Renvario.Queue.Message p1 = global::Java.Lang.Object.GetObject<global::Com.Renvario.Queue.Message> (native_p1, JniHandleOwnership.DoNotTransfer);
				__this.SessionQueueMessageRemoved (p0, p1);
			}
#pragma warning restore 0169

			/// <summary>
			/// Method ID cache for sessionQueueMessageRemoved.
			/// </summary>
			IntPtr id_sessionQueueMessageRemoved_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_;
			/// <summary>
			/// Same session-and-Message signature as the message-added callback, under a different
			/// method name.
			/// </summary>
			public void SessionQueueMessageRemoved (global::Com.Renvario.Session.ISession p0, global::Com.Renvario.Queue.Message p1)
			{
				if (id_sessionQueueMessageRemoved_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_ == IntPtr.Zero)
					id_sessionQueueMessageRemoved_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_ = JNIEnv.GetMethodID (class_ref, "sessionQueueMessageRemoved", "(Lcom/renvario/session/ISession;Lcom/renvario/queue/Message;)V");
				JValue[] __args = new JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_sessionQueueMessageRemoved_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_, __args);
			}

			/// <summary>
			/// Cached delegate for the status-change callback.
			/// </summary>
			static Delegate cb_sessionQueueMessageStatusChanged_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_;
			#pragma warning disable 0169
			/// <summary>
			/// Builds the delegate on the first call only.
			/// </summary>
			static Delegate GetSessionQueueMessageStatusChanged_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_Handler ()
			{
				if (cb_sessionQueueMessageStatusChanged_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_ == null)
					cb_sessionQueueMessageStatusChanged_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SessionQueueMessageStatusChanged_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_);
				return cb_sessionQueueMessageStatusChanged_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_;
			}

			/// <summary>
			/// Converts the handles without taking ownership and forwards to
			/// SessionQueueMessageStatusChanged.
			/// </summary>
			static void n_SessionQueueMessageStatusChanged_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
			{
				global::Com.Renvario.Session.ISessionListener __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.Session.ISessionListener> (native__this, JniHandleOwnership.DoNotTransfer);
				global::Com.Renvario.Session.ISession p0 = global::Java.Lang.Object.GetObject<global::Com.Renvario.Session.ISession> (native_p0, JniHandleOwnership.DoNotTransfer);
				global::Com.Renvario.Queue.Message p1 = global::Java.Lang.Object.GetObject<global::Com.Renvario.Queue.Message> (native_p1, JniHandleOwnership.DoNotTransfer);
				__this.SessionQueueMessageStatusChanged (p0, p1);
			}
#pragma warning restore 0169

			/// <summary>
			/// Method ID cache for sessionQueueMessageStatusChanged.
			/// </summary>
			IntPtr id_sessionQueueMessageStatusChanged_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_;
			/// <summary>
			/// Looks up the method ID on the first use, then calls the void Java method with
			/// session and Message.
			/// </summary>
			public void SessionQueueMessageStatusChanged (global::Com.Renvario.Session.ISession p0, global::Com.Renvario.Queue.Message p1)
			{
				if (id_sessionQueueMessageStatusChanged_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_ == IntPtr.Zero)
					id_sessionQueueMessageStatusChanged_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_ = JNIEnv.GetMethodID (class_ref, "sessionQueueMessageStatusChanged", "(Lcom/renvario/session/ISession;Lcom/renvario/queue/Message;)V");
				JValue[] __args = new JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_sessionQueueMessageStatusChanged_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_, __args);
			}
	}
}
