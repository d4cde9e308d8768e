/*
 * Exposes the Java class com/renvario/queue/TransferQueue and its nested DBHelper,
 * DBHelper.OpenHelper, KTHttpResponseHandler and RunnerThread classes to managed code by
 * forwarding each member to its Java counterpart through JNI. Each forwarding member looks up a
 * JNI method ID on first use and caches it in a static field. It then calls the method virtually
 * when the object is exactly the bound type, or nonvirtually against the bound Java class when the
 * object is a managed subclass. Static handlers named in each Register attribute run the other
 * way: Java calls them, and they find the managed peer for the Java reference and call the virtual
 * managed member, so Java can reach a managed override. References returned by Java calls are
 * wrapped with TransferLocalRef so the local reference is released after wrapping. References
 * handed in by Java use DoNotTransfer because the caller still owns them.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Com.Renvario.Queue;

#pragma warning disable 1591

namespace Com.Renvario.Queue {

	/// <summary>
	/// DoNotGenerateAcw tells the Xamarin build not to produce a Java wrapper for this type,
	/// because the named Java class already exists. The listener and IKTQueue interfaces are
	/// satisfied by the forwarding members below, such as OnConnectivityChanged.
	/// </summary>
	[Register ("com/renvario/queue/TransferQueue", DoNotGenerateAcw = true)]
	public class TransferQueue : Java.Lang.Object, Com.Renvario.Connectivity.IConnectivityListener, IKTQueue {

		/// <summary>
		/// Mirrors the Java constant of the same name. As a C# const, the value 500 is compiled
		/// into each caller rather than read from Java at run time.
		/// </summary>
		[Register ("MAX_MESSAGE_QUEUE_SIZE")]
		public const int MaxMessageQueueSize = 500;

		/// <summary>
		/// Holds the class reference once FindClass has resolved it; IntPtr.Zero means it has not
		/// been looked up yet.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			// FindClass takes the field by ref, so the first access resolves the class and stores
			// it, and every later access reuses the stored reference.
			get { return JNIEnv.FindClass ("com/renvario/queue/TransferQueue", ref java_class_handle); }
		}

		/// <summary>
		/// The forwarding members use this both to detect managed subclasses and as the class
		/// argument of their nonvirtual calls.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// The forwarding members compare GetType() with this value to tell whether the instance is
		/// exactly TransferQueue. A managed subclass differs and takes the nonvirtual path, so a
		/// subclass override that calls base runs the Java implementation instead of dispatching
		/// back into itself.
		/// </summary>
		protected override Type ThresholdType {
			get { return typeof (TransferQueue); }
		}

		/// <summary>
		/// Wraps an existing Java object, with transfer saying whether the wrapper takes over the
		/// given reference. The runtime relies on this when a GetObject call below needs a managed
		/// peer for a Java instance.
		/// </summary>
		protected TransferQueue (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Cached ID of the Java constructor taking a Context and a String, used only when the
		/// managed type is exactly TransferQueue.
		/// </summary>
		static IntPtr id_ctor_Landroid_content_Context_Ljava_lang_String_;

		/// <summary>
		/// Creates a new Java TransferQueue from a Context and a string, converting the string to a
		/// Java string first.
		/// </summary>
		[Register (".ctor", "(Landroid/content/Context;Ljava/lang/String;)V", "")]
		public TransferQueue (Android.Content.Context p0, string p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means the base constructor already bound this object to a Java
			// instance, for example when Java created it and the managed peer is being built.
			// Returning early avoids creating a second Java object.
			if (Handle != IntPtr.Zero)
				return;

			// NewString returns a local reference that this constructor must release itself once
			// the Java constructor has run.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			// A managed subclass has its own Java class, so CreateInstance builds that class
			// through the same constructor signature instead of building the base TransferQueue
			// class.
			if (GetType () != typeof (TransferQueue)) {
				JValue[] args = new JValue[2];
				args[0] = new JValue (p0);
				args[1] = new JValue (native_p1);
				// TransferLocalRef lets SetHandle take over the local reference returned by the
				// creation call.
				SetHandle (JNIEnv.CreateInstance (GetType (), "(Landroid/content/Context;Ljava/lang/String;)V", args), JniHandleOwnership.TransferLocalRef);
				// The string is passed to Java through its handle in args, so the local reference
				// may only be deleted after the call that reads it.
				JNIEnv.DeleteLocalRef (native_p1);
			} else {
				// The ID is looked up only once; IntPtr.Zero marks an uncached ID here and in
				// every other ID field of this file.
				if (id_ctor_Landroid_content_Context_Ljava_lang_String_ == IntPtr.Zero)
					id_ctor_Landroid_content_Context_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Landroid/content/Context;Ljava/lang/String;)V");
				JValue[] args = new JValue[2];
				args[0] = new JValue (p0);
				args[1] = new JValue (native_p1);
				// NewObject builds exactly the Java TransferQueue class, which matches the managed
				// type on this branch.
				SetHandle (JNIEnv.NewObject (class_ref, id_ctor_Landroid_content_Context_Ljava_lang_String_, args), JniHandleOwnership.TransferLocalRef);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		static Delegate cb_getConnectivityTracker;
		/// <summary>
		/// Returns the delegate that Java's getConnectivityTracker is wired to for managed
		/// subclasses. It creates the delegate on the first request and reuses it afterwards, and
		/// its name matches the third argument of the getter's Register attribute.
		/// </summary>
		static Delegate GetGetConnectivityTrackerHandler ()
		{
			if (cb_getConnectivityTracker == null)
				cb_getConnectivityTracker = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetConnectivityTracker);
			return cb_getConnectivityTracker;
		}

		/// <summary>
		/// Runs when Java calls getConnectivityTracker on an object with a managed peer. It finds
		/// the peer with DoNotTransfer because Java keeps ownership of native__this, reads the
		/// virtual property, and hands Java a new local reference to the result.
		/// </summary>
		static IntPtr n_GetConnectivityTracker (IntPtr jnienv, IntPtr native__this)
		{
			TransferQueue __this = Java.Lang.Object.GetObject<TransferQueue> (native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.ConnectivityTracker);
		}

		static IntPtr id_getConnectivityTracker;
		/// <summary>
		/// A property is used because the Java side has a getter only; no setter is bound for the
		/// tracker.
		/// </summary>
		public virtual Com.Renvario.Connectivity.ConnectivityTracker ConnectivityTracker {
			[Register ("getConnectivityTracker", "()Lcom/renvario/connectivity/ConnectivityTracker;", "GetGetConnectivityTrackerHandler")]
			get {
				if (id_getConnectivityTracker == IntPtr.Zero)
					id_getConnectivityTracker = JNIEnv.GetMethodID (class_ref, "getConnectivityTracker", "()Lcom/renvario/connectivity/ConnectivityTracker;");
				// Exact type: a normal virtual call. A subclass: a nonvirtual call pinned to the
				// Java TransferQueue implementation.
				if (GetType () == ThresholdType)
					return Java.Lang.Object.GetObject<Com.Renvario.Connectivity.ConnectivityTracker> (JNIEnv.CallObjectMethod (Handle, id_getConnectivityTracker), JniHandleOwnership.TransferLocalRef);
				else
					return Java.Lang.Object.GetObject<Com.Renvario.Connectivity.ConnectivityTracker> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, id_getConnectivityTracker), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getDbName;
		static Delegate GetGetDbNameHandler ()
		{
			if (cb_getDbName == null)
				cb_getDbName = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetDbName);
			return cb_getDbName;
		}

		/// <summary>
		/// Converts the managed string from the property into a new Java string and returns that
		/// local reference to the Java caller.
		/// </summary>
		static IntPtr n_GetDbName (IntPtr jnienv, IntPtr native__this)
		{
			TransferQueue __this = Java.Lang.Object.GetObject<TransferQueue> (native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.DbName);
		}

		static IntPtr id_getDbName;
		public virtual string DbName {
			[Register ("getDbName", "()Ljava/lang/String;", "GetGetDbNameHandler")]
			get {
				if (id_getDbName == IntPtr.Zero)
					id_getDbName = JNIEnv.GetMethodID (class_ref, "getDbName", "()Ljava/lang/String;");
				// GetString with TransferLocalRef converts the returned Java string to a managed
				// string and releases the local reference in the same step.
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getDbName), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, id_getDbName), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getMaxQueueSize;
		static Delegate GetGetMaxQueueSizeHandler ()
		{
			if (cb_getMaxQueueSize == null)
				cb_getMaxQueueSize = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetMaxQueueSize);
			return cb_getMaxQueueSize;
		}

		/// <summary>
		/// Primitive results such as this int cross JNI by value, so no reference handling is
		/// needed.
		/// </summary>
		static int n_GetMaxQueueSize (IntPtr jnienv, IntPtr native__this)
		{
			TransferQueue __this = Java.Lang.Object.GetObject<TransferQueue> (native__this, JniHandleOwnership.DoNotTransfer);
			return __this.MaxQueueSize;
		}

		static Delegate cb_setMaxQueueSize_I;
		static Delegate GetSetMaxQueueSize_IHandler ()
		{
			if (cb_setMaxQueueSize_I == null)
				cb_setMaxQueueSize_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetMaxQueueSize_I);
			return cb_setMaxQueueSize_I;
		}

		/// <summary>
		/// The int from Java is passed straight through to the managed setter, which a subclass may
		/// override.
		/// </summary>
		static void n_SetMaxQueueSize_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			TransferQueue __this = Java.Lang.Object.GetObject<TransferQueue> (native__this, JniHandleOwnership.DoNotTransfer);
			__this.MaxQueueSize = p0;
		}

		static IntPtr id_getMaxQueueSize;
		static IntPtr id_setMaxQueueSize_I;
		/// <summary>
		/// The getter and setter are separate Java methods, each with its own cached ID, Register
		/// attribute and handler, so a subclass can override either one alone.
		/// </summary>
		public virtual int MaxQueueSize {
			[Register ("getMaxQueueSize", "()I", "GetGetMaxQueueSizeHandler")]
			get {
				if (id_getMaxQueueSize == IntPtr.Zero)
					id_getMaxQueueSize = JNIEnv.GetMethodID (class_ref, "getMaxQueueSize", "()I");
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod (Handle, id_getMaxQueueSize);
				else
					return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, id_getMaxQueueSize);
			}
			[Register ("setMaxQueueSize", "(I)V", "GetSetMaxQueueSize_IHandler")]
			set {
				if (id_setMaxQueueSize_I == IntPtr.Zero)
					id_setMaxQueueSize_I = JNIEnv.GetMethodID (class_ref, "setMaxQueueSize", "(I)V");
				// The single int argument travels in a one-element JValue array, matching the (I)V
				// signature.
				JValue[] args = new JValue[1];
				args[0] = new JValue (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setMaxQueueSize_I, args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, id_setMaxQueueSize_I, args);
			}
		}

		static Delegate cb_clear;
		static Delegate GetClearHandler ()
		{
			if (cb_clear == null)
				cb_clear = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Clear);
			return cb_clear;
		}

		static void n_Clear (IntPtr jnienv, IntPtr native__this)
		{
			TransferQueue __this = Java.Lang.Object.GetObject<TransferQueue> (native__this, JniHandleOwnership.DoNotTransfer);
			__this.Clear ();
		}

		static IntPtr id_clear;
		/// <summary>
		/// Forwards to Java's clear() with no arguments or result; the Java implementation decides
		/// what is emptied.
		/// </summary>
		[Register ("clear", "()V", "GetClearHandler")]
		public virtual void Clear ()
		{
			if (id_clear == IntPtr.Zero)
				id_clear = JNIEnv.GetMethodID (class_ref, "clear", "()V");
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_clear);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, id_clear);
		}

		static Delegate cb_enqueue_Lcom_renvario_queue_Message_;
		static Delegate GetEnqueue_Lcom_renvario_queue_Message_Handler ()
		{
			if (cb_enqueue_Lcom_renvario_queue_Message_ == null)
				cb_enqueue_Lcom_renvario_queue_Message_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Enqueue_Lcom_renvario_queue_Message_);
			return cb_enqueue_Lcom_renvario_queue_Message_;
		}

		/// <summary>
		/// Java's Message argument is wrapped with DoNotTransfer because the reference belongs to
		/// the Java caller, then passed to the managed Enqueue.
		/// </summary>
		static void n_Enqueue_Lcom_renvario_queue_Message_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			TransferQueue __this = Java.Lang.Object.GetObject<TransferQueue> (native__this, JniHandleOwnership.DoNotTransfer);
			Message p0 = Java.Lang.Object.GetObject<Message> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Enqueue (p0);
		}

		static IntPtr id_enqueue_Lcom_renvario_queue_Message_;
		/// <summary>
		/// The message is passed to Java through its handle inside a JValue. Nothing is converted
		/// or copied on the managed side, and the call returns nothing.
		/// </summary>
		[Register ("enqueue", "(Lcom/renvario/queue/Message;)V", "GetEnqueue_Lcom_renvario_queue_Message_Handler")]
		public virtual void Enqueue (Message p0)
		{
			if (id_enqueue_Lcom_renvario_queue_Message_ == IntPtr.Zero)
				id_enqueue_Lcom_renvario_queue_Message_ = JNIEnv.GetMethodID (class_ref, "enqueue", "(Lcom/renvario/queue/Message;)V");
			JValue[] args = new JValue[1];
			args[0] = new JValue (p0);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_enqueue_Lcom_renvario_queue_Message_, args);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, id_enqueue_Lcom_renvario_queue_Message_, args);
		}

		static Delegate cb_onConnectivityChanged_Lcom_renvario_connectivity_ConnectivityTracker_Z;
		static Delegate GetOnConnectivityChanged_Lcom_renvario_connectivity_ConnectivityTracker_ZHandler ()
		{
			if (cb_onConnectivityChanged_Lcom_renvario_connectivity_ConnectivityTracker_Z == null)
				cb_onConnectivityChanged_Lcom_renvario_connectivity_ConnectivityTracker_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, bool>) n_OnConnectivityChanged_Lcom_renvario_connectivity_ConnectivityTracker_Z);
			return cb_onConnectivityChanged_Lcom_renvario_connectivity_ConnectivityTracker_Z;
		}

		/// <summary>
		/// The boolean Z argument from Java arrives as bool p1, and the tracker arrives as a
		/// reference that Java still owns.
		/// </summary>
		static void n_OnConnectivityChanged_Lcom_renvario_connectivity_ConnectivityTracker_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
		{
			TransferQueue __this = Java.Lang.Object.GetObject<TransferQueue> (native__this, JniHandleOwnership.DoNotTransfer);
			Com.Renvario.Connectivity.ConnectivityTracker p0 = Java.Lang.Object.GetObject<Com.Renvario.Connectivity.ConnectivityTracker> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnConnectivityChanged (p0, p1);
		}

		static IntPtr id_onConnectivityChanged_Lcom_renvario_connectivity_ConnectivityTracker_Z;
		/// <summary>
		/// The listener callback declared by IConnectivityListener. The tracker and flag go to Java
		/// in the order of the signature, object first and then the boolean.
		/// </summary>
		[Register ("onConnectivityChanged", "(Lcom/renvario/connectivity/ConnectivityTracker;Z)V", "GetOnConnectivityChanged_Lcom_renvario_connectivity_ConnectivityTracker_ZHandler")]
		public virtual void OnConnectivityChanged (Com.Renvario.Connectivity.ConnectivityTracker p0, bool p1)
		{
			if (id_onConnectivityChanged_Lcom_renvario_connectivity_ConnectivityTracker_Z == IntPtr.Zero)
				id_onConnectivityChanged_Lcom_renvario_connectivity_ConnectivityTracker_Z = JNIEnv.GetMethodID (class_ref, "onConnectivityChanged", "(Lcom/renvario/connectivity/ConnectivityTracker;Z)V");
			JValue[] args = new JValue[2];
			args[0] = new JValue (p0);
			args[1] = new JValue (p1);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_onConnectivityChanged_Lcom_renvario_connectivity_ConnectivityTracker_Z, args);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, id_onConnectivityChanged_Lcom_renvario_connectivity_ConnectivityTracker_Z, args);
		}

		static Delegate cb_peekAll;
		static Delegate GetPeekAllHandler ()
		{
			if (cb_peekAll == null)
				cb_peekAll = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_PeekAll);
			return cb_peekAll;
		}

		/// <summary>
		/// JavaList&lt;Message&gt;.ToLocalJniHandle turns the managed list returned by the override
		/// into a Java list reference for the caller.
		/// </summary>
		static IntPtr n_PeekAll (IntPtr jnienv, IntPtr native__this)
		{
			TransferQueue __this = Java.Lang.Object.GetObject<TransferQueue> (native__this, JniHandleOwnership.DoNotTransfer);
			return JavaList<Message>.ToLocalJniHandle (__this.PeekAll ());
		}

		static IntPtr id_peekAll;
		/// <summary>
		/// The Java method returns a java.util.List. FromJniHandle wraps it as IList&lt;Message&gt;
		/// and takes over the local reference.
		/// </summary>
		[Register ("peekAll", "()Ljava/util/List;", "GetPeekAllHandler")]
		public virtual IList<Message> PeekAll ()
		{
			if (id_peekAll == IntPtr.Zero)
				id_peekAll = JNIEnv.GetMethodID (class_ref, "peekAll", "()Ljava/util/List;");
			if (GetType () == ThresholdType)
				return JavaList<Message>.FromJniHandle (JNIEnv.CallObjectMethod (Handle, id_peekAll), JniHandleOwnership.TransferLocalRef);
			else
				return JavaList<Message>.FromJniHandle (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, id_peekAll), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_queueSize;
		static Delegate GetQueueSizeHandler ()
		{
			if (cb_queueSize == null)
				cb_queueSize = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_QueueSize);
			return cb_queueSize;
		}

		/// <summary>
		/// Passes the managed QueueSize result back to Java as a plain int.
		/// </summary>
		static int n_QueueSize (IntPtr jnienv, IntPtr native__this)
		{
			TransferQueue __this = Java.Lang.Object.GetObject<TransferQueue> (native__this, JniHandleOwnership.DoNotTransfer);
			return __this.QueueSize ();
		}

		static IntPtr id_queueSize;
		[Register ("queueSize", "()I", "GetQueueSizeHandler")]
		public virtual int QueueSize ()
		{
			if (id_queueSize == IntPtr.Zero)
				id_queueSize = JNIEnv.GetMethodID (class_ref, "queueSize", "()I");
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod (Handle, id_queueSize);
			else
				return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, id_queueSize);
		}

		static Delegate cb_setTransferQueueListener_Lcom_renvario_queue_ITransferQueueListener_;
		static Delegate GetSetTransferQueueListener_Lcom_renvario_queue_ITransferQueueListener_Handler ()
		{
			if (cb_setTransferQueueListener_Lcom_renvario_queue_ITransferQueueListener_ == null)
				cb_setTransferQueueListener_Lcom_renvario_queue_ITransferQueueListener_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetTransferQueueListener_Lcom_renvario_queue_ITransferQueueListener_);
			return cb_setTransferQueueListener_Lcom_renvario_queue_ITransferQueueListener_;
		}

		/// <summary>
		/// Both the queue and the listener references stay owned by Java. Only the returned
		/// TransferQueue is handed back as a fresh local reference.
		/// </summary>
		static IntPtr n_SetTransferQueueListener_Lcom_renvario_queue_ITransferQueueListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			TransferQueue __this = Java.Lang.Object.GetObject<TransferQueue> (native__this, JniHandleOwnership.DoNotTransfer);
			ITransferQueueListener p0 = Java.Lang.Object.GetObject<ITransferQueueListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr result = JNIEnv.ToLocalJniHandle (__this.SetTransferQueueListener (p0));
			return result;
		}

		static IntPtr id_setTransferQueueListener_Lcom_renvario_queue_ITransferQueueListener_;
		/// <summary>
		/// The Java setter returns a TransferQueue, which allows calls to be chained. The returned
		/// reference is wrapped as a managed TransferQueue with TransferLocalRef.
		/// </summary>
		[Register ("setTransferQueueListener", "(Lcom/renvario/queue/ITransferQueueListener;)Lcom/renvario/queue/TransferQueue;", "GetSetTransferQueueListener_Lcom_renvario_queue_ITransferQueueListener_Handler")]
		public virtual TransferQueue SetTransferQueueListener (ITransferQueueListener p0)
		{
			if (id_setTransferQueueListener_Lcom_renvario_queue_ITransferQueueListener_ == IntPtr.Zero)
				id_setTransferQueueListener_Lcom_renvario_queue_ITransferQueueListener_ = JNIEnv.GetMethodID (class_ref, "setTransferQueueListener", "(Lcom/renvario/queue/ITransferQueueListener;)Lcom/renvario/queue/TransferQueue;");
			JValue[] args = new JValue[1];
			args[0] = new JValue (p0);
			// The result is kept in a local so both dispatch branches share one return.
			TransferQueue result;
			if (GetType () == ThresholdType)
				result = Java.Lang.Object.GetObject<TransferQueue> (JNIEnv.CallObjectMethod (Handle, id_setTransferQueueListener_Lcom_renvario_queue_ITransferQueueListener_, args), JniHandleOwnership.TransferLocalRef);
			else
				result = Java.Lang.Object.GetObject<TransferQueue> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, id_setTransferQueueListener_Lcom_renvario_queue_ITransferQueueListener_, args), JniHandleOwnership.TransferLocalRef);
			return result;
		}

		static Delegate cb_start;
		static Delegate GetStartHandler ()
		{
			if (cb_start == null)
				cb_start = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Start);
			return cb_start;
		}

		static void n_Start (IntPtr jnienv, IntPtr native__this)
		{
			TransferQueue __this = Java.Lang.Object.GetObject<TransferQueue> (native__this, JniHandleOwnership.DoNotTransfer);
			__this.Start ();
		}

		static IntPtr id_start;
		/// <summary>
		/// No managed state is kept between Start and Stop; each call only forwards to the Java
		/// method of the same name.
		/// </summary>
		[Register ("start", "()V", "GetStartHandler")]
		public virtual void Start ()
		{
			if (id_start == IntPtr.Zero)
				id_start = JNIEnv.GetMethodID (class_ref, "start", "()V");
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_start);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, id_start);
		}

		static Delegate cb_stop;
		static Delegate GetStopHandler ()
		{
			if (cb_stop == null)
				cb_stop = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Stop);
			return cb_stop;
		}

		static void n_Stop (IntPtr jnienv, IntPtr native__this)
		{
			TransferQueue __this = Java.Lang.Object.GetObject<TransferQueue> (native__this, JniHandleOwnership.DoNotTransfer);
			__this.Stop ();
		}

		static IntPtr id_stop;
		/// <summary>
		/// Forwards to Java's stop() through the same cached-ID and dispatch pattern as Start.
		/// </summary>
		[Register ("stop", "()V", "GetStopHandler")]
		public virtual void Stop ()
		{
			if (id_stop == IntPtr.Zero)
				id_stop = JNIEnv.GetMethodID (class_ref, "stop", "()V");
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_stop);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, id_stop);
		}

		/// <summary>
		/// The $ in the Java name marks a class nested inside TransferQueue. This type keeps its
		/// own class reference and method ID caches, separate from the same-named fields of the
		/// outer class.
		/// </summary>
		[Register ("com/renvario/queue/TransferQueue$DBHelper", DoNotGenerateAcw = true)]
		public class DBHelper : Java.Lang.Object {

			/// <summary>
			/// Declared again here because the outer and nested Java classes are different, so each
			/// needs its own cached class reference.
			/// </summary>
			internal static IntPtr java_class_handle;
			internal static IntPtr class_ref {
				get { return JNIEnv.FindClass ("com/renvario/queue/TransferQueue$DBHelper", ref java_class_handle); }
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			/// <summary>
			/// Subclasses of DBHelper are detected against this type, independently of the outer
			/// TransferQueue check.
			/// </summary>
			protected override Type ThresholdType {
				get { return typeof (TransferQueue.DBHelper); }
			}

			/// <summary>
			/// Wrapping constructor used when a managed peer is needed for an existing Java
			/// DBHelper.
			/// </summary>
			protected DBHelper (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			static IntPtr id_ctor_Landroid_content_Context_Ljava_lang_String_;

			/// <summary>
			/// Has the same Context and String parameters as the TransferQueue constructor, but
			/// creates a Java DBHelper instead.
			/// </summary>
			[Register (".ctor", "(Landroid/content/Context;Ljava/lang/String;)V", "")]
			public DBHelper (Android.Content.Context p0, string p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				if (Handle != IntPtr.Zero)
					return;

				IntPtr native_p1 = JNIEnv.NewString (p1);
				// As in the outer constructor, a managed subclass is created through its own Java
				// class with the same signature.
				if (GetType () != typeof (TransferQueue.DBHelper)) {
					JValue[] args = new JValue[2];
					args[0] = new JValue (p0);
					args[1] = new JValue (native_p1);
					SetHandle (JNIEnv.CreateInstance (GetType (), "(Landroid/content/Context;Ljava/lang/String;)V", args), JniHandleOwnership.TransferLocalRef);
					JNIEnv.DeleteLocalRef (native_p1);
				} else {
					if (id_ctor_Landroid_content_Context_Ljava_lang_String_ == IntPtr.Zero)
						id_ctor_Landroid_content_Context_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Landroid/content/Context;Ljava/lang/String;)V");
					JValue[] args = new JValue[2];
					args[0] = new JValue (p0);
					args[1] = new JValue (native_p1);
					SetHandle (JNIEnv.NewObject (class_ref, id_ctor_Landroid_content_Context_Ljava_lang_String_, args), JniHandleOwnership.TransferLocalRef);
					// Releases the local reference to the converted string once NewObject has
					// consumed it.
					JNIEnv.DeleteLocalRef (native_p1);
				}
			}

			static Delegate cb_close;
			static Delegate GetCloseHandler ()
			{
				if (cb_close == null)
					cb_close = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Close);
				return cb_close;
			}

			static void n_Close (IntPtr jnienv, IntPtr native__this)
			{
				TransferQueue.DBHelper __this = Java.Lang.Object.GetObject<TransferQueue.DBHelper> (native__this, JniHandleOwnership.DoNotTransfer);
				__this.Close ();
			}

			static IntPtr id_close;
			/// <summary>
			/// Forwards to Java's close(); this wrapper does not release the managed object or its
			/// handle.
			/// </summary>
			[Register ("close", "()V", "GetCloseHandler")]
			public virtual void Close ()
			{
				if (id_close == IntPtr.Zero)
					id_close = JNIEnv.GetMethodID (class_ref, "close", "()V");
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_close);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, id_close);
			}

			static Delegate cb_deleteAll;
			static Delegate GetDeleteAllHandler ()
			{
				if (cb_deleteAll == null)
					cb_deleteAll = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_DeleteAll);
				return cb_deleteAll;
			}

			static void n_DeleteAll (IntPtr jnienv, IntPtr native__this)
			{
				TransferQueue.DBHelper __this = Java.Lang.Object.GetObject<TransferQueue.DBHelper> (native__this, JniHandleOwnership.DoNotTransfer);
				__this.DeleteAll ();
			}

			static IntPtr id_deleteAll;
			[Register ("deleteAll", "()V", "GetDeleteAllHandler")]
			public virtual void DeleteAll ()
			{
				if (id_deleteAll == IntPtr.Zero)
					id_deleteAll = JNIEnv.GetMethodID (class_ref, "deleteAll", "()V");
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_deleteAll);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, id_deleteAll);
			}

			static Delegate cb_insert_Lcom_renvario_queue_Message_;
			static Delegate GetInsert_Lcom_renvario_queue_Message_Handler ()
			{
				if (cb_insert_Lcom_renvario_queue_Message_ == null)
					cb_insert_Lcom_renvario_queue_Message_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, long>) n_Insert_Lcom_renvario_queue_Message_);
				return cb_insert_Lcom_renvario_queue_Message_;
			}

			/// <summary>
			/// Returns Java's long result for the managed Insert unchanged; the message reference
			/// stays owned by Java.
			/// </summary>
			static long n_Insert_Lcom_renvario_queue_Message_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				TransferQueue.DBHelper __this = Java.Lang.Object.GetObject<TransferQueue.DBHelper> (native__this, JniHandleOwnership.DoNotTransfer);
				Message p0 = Java.Lang.Object.GetObject<Message> (native_p0, JniHandleOwnership.DoNotTransfer);
				long result = __this.Insert (p0);
				return result;
			}

			static IntPtr id_insert_Lcom_renvario_queue_Message_;
			/// <summary>
			/// J in the signature is a Java primitive long, which CallLongMethod returns directly
			/// as a C# long.
			/// </summary>
			[Register ("insert", "(Lcom/renvario/queue/Message;)J", "GetInsert_Lcom_renvario_queue_Message_Handler")]
			public virtual long Insert (Message p0)
			{
				if (id_insert_Lcom_renvario_queue_Message_ == IntPtr.Zero)
					id_insert_Lcom_renvario_queue_Message_ = JNIEnv.GetMethodID (class_ref, "insert", "(Lcom/renvario/queue/Message;)J");
				JValue[] args = new JValue[1];
				args[0] = new JValue (p0);
				long result;
				if (GetType () == ThresholdType)
					result = JNIEnv.CallLongMethod (Handle, id_insert_Lcom_renvario_queue_Message_, args);
				else
					result = JNIEnv.CallNonvirtualLongMethod (Handle, ThresholdClass, id_insert_Lcom_renvario_queue_Message_, args);
				return result;
			}

			static Delegate cb_peek;
			static Delegate GetPeekHandler ()
			{
				if (cb_peek == null)
					cb_peek = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Peek);
				return cb_peek;
			}

			static IntPtr n_Peek (IntPtr jnienv, IntPtr native__this)
			{
				TransferQueue.DBHelper __this = Java.Lang.Object.GetObject<TransferQueue.DBHelper> (native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.Peek ());
			}

			static IntPtr id_peek;
			/// <summary>
			/// Returns a single Message wrapped from the returned local reference, unlike PeekAll,
			/// which returns a whole list.
			/// </summary>
			[Register ("peek", "()Lcom/renvario/queue/Message;", "GetPeekHandler")]
			public virtual Message Peek ()
			{
				if (id_peek == IntPtr.Zero)
					id_peek = JNIEnv.GetMethodID (class_ref, "peek", "()Lcom/renvario/queue/Message;");
				if (GetType () == ThresholdType)
					return Java.Lang.Object.GetObject<Message> (JNIEnv.CallObjectMethod (Handle, id_peek), JniHandleOwnership.TransferLocalRef);
				else
					return Java.Lang.Object.GetObject<Message> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, id_peek), JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// DBHelper's own delegate cache, separate from TransferQueue's cb_peekAll although
			/// both bind a Java peekAll.
			/// </summary>
			static Delegate cb_peekAll;
			static Delegate GetPeekAllHandler ()
			{
				if (cb_peekAll == null)
					cb_peekAll = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_PeekAll);
				return cb_peekAll;
			}

			static IntPtr n_PeekAll (IntPtr jnienv, IntPtr native__this)
			{
				TransferQueue.DBHelper __this = Java.Lang.Object.GetObject<TransferQueue.DBHelper> (native__this, JniHandleOwnership.DoNotTransfer);
				return JavaList<Message>.ToLocalJniHandle (__this.PeekAll ());
			}

			static IntPtr id_peekAll;
			/// <summary>
			/// Same list conversion as TransferQueue.PeekAll, but it calls DBHelper's Java method
			/// through DBHelper's own cached ID.
			/// </summary>
			[Register ("peekAll", "()Ljava/util/List;", "GetPeekAllHandler")]
			public virtual IList<Message> PeekAll ()
			{
				if (id_peekAll == IntPtr.Zero)
					id_peekAll = JNIEnv.GetMethodID (class_ref, "peekAll", "()Ljava/util/List;");
				if (GetType () == ThresholdType)
					return JavaList<Message>.FromJniHandle (JNIEnv.CallObjectMethod (Handle, id_peekAll), JniHandleOwnership.TransferLocalRef);
				else
					return JavaList<Message>.FromJniHandle (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, id_peekAll), JniHandleOwnership.TransferLocalRef);
			}

			static Delegate cb_queueSize;
			static Delegate GetQueueSizeHandler ()
			{
				if (cb_queueSize == null)
					cb_queueSize = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_QueueSize);
				return cb_queueSize;
			}

			static int n_QueueSize (IntPtr jnienv, IntPtr native__this)
			{
				TransferQueue.DBHelper __this = Java.Lang.Object.GetObject<TransferQueue.DBHelper> (native__this, JniHandleOwnership.DoNotTransfer);
				return __this.QueueSize ();
			}

			static IntPtr id_queueSize;
			[Register ("queueSize", "()I", "GetQueueSizeHandler")]
			public virtual int QueueSize ()
			{
				if (id_queueSize == IntPtr.Zero)
					id_queueSize = JNIEnv.GetMethodID (class_ref, "queueSize", "()I");
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod (Handle, id_queueSize);
				else
					return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, id_queueSize);
			}

			static Delegate cb_removeMessage_Ljava_lang_Long_;
			static Delegate GetRemoveMessage_Ljava_lang_Long_Handler ()
			{
				if (cb_removeMessage_Ljava_lang_Long_ == null)
					cb_removeMessage_Ljava_lang_Long_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_RemoveMessage_Ljava_lang_Long_);
				return cb_removeMessage_Ljava_lang_Long_;
			}

			static void n_RemoveMessage_Ljava_lang_Long_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				TransferQueue.DBHelper __this = Java.Lang.Object.GetObject<TransferQueue.DBHelper> (native__this, JniHandleOwnership.DoNotTransfer);
				// The ID arrives as a boxed java.lang.Long object, so it is wrapped like any other
				// Java reference rather than read as a number.
				Java.Lang.Long p0 = Java.Lang.Object.GetObject<Java.Lang.Long> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.RemoveMessage (p0);
			}

			static IntPtr id_removeMessage_Ljava_lang_Long_;
			/// <summary>
			/// The parameter is a boxed java.lang.Long (Ljava/lang/Long;), not the primitive long
			/// that Insert returns. Callers therefore pass a Java.Lang.Long object.
			/// </summary>
			[Register ("removeMessage", "(Ljava/lang/Long;)V", "GetRemoveMessage_Ljava_lang_Long_Handler")]
			public virtual void RemoveMessage (Java.Lang.Long p0)
			{
				if (id_removeMessage_Ljava_lang_Long_ == IntPtr.Zero)
					id_removeMessage_Ljava_lang_Long_ = JNIEnv.GetMethodID (class_ref, "removeMessage", "(Ljava/lang/Long;)V");
				JValue[] args = new JValue[1];
				args[0] = new JValue (p0);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_removeMessage_Ljava_lang_Long_, args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, id_removeMessage_Ljava_lang_Long_, args);
			}

			/// <summary>
			/// Nested two levels deep, as the two $ signs show. It derives from Android's
			/// SQLiteOpenHelper and exposes only a wrapping constructor.
			/// </summary>
			[Register ("com/renvario/queue/TransferQueue$DBHelper$OpenHelper", DoNotGenerateAcw = true)]
			public class OpenHelper : Android.Database.Sqlite.SQLiteOpenHelper {

				internal static IntPtr java_class_handle;
				internal static IntPtr class_ref {
					get { return JNIEnv.FindClass ("com/renvario/queue/TransferQueue$DBHelper$OpenHelper", ref java_class_handle); }
				}

				protected override IntPtr ThresholdClass {
					get { return class_ref; }
				}

				protected override Type ThresholdType {
					get { return typeof (TransferQueue.DBHelper.OpenHelper); }
				}

				/// <summary>
				/// With no public constructor, managed code gets an OpenHelper only by wrapping an
				/// existing Java reference.
				/// </summary>
				protected OpenHelper (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
				{
				}

				static Delegate cb_onCreate_Landroid_database_sqlite_SQLiteDatabase_;
				static Delegate GetOnCreate_Landroid_database_sqlite_SQLiteDatabase_Handler ()
				{
					if (cb_onCreate_Landroid_database_sqlite_SQLiteDatabase_ == null)
						cb_onCreate_Landroid_database_sqlite_SQLiteDatabase_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnCreate_Landroid_database_sqlite_SQLiteDatabase_);
					return cb_onCreate_Landroid_database_sqlite_SQLiteDatabase_;
				}

				/// <summary>
				/// The SQLiteDatabase is passed in by Java and stays owned by it, so it is wrapped
				/// with DoNotTransfer before the managed OnCreate runs.
				/// </summary>
				static void n_OnCreate_Landroid_database_sqlite_SQLiteDatabase_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
				{
					TransferQueue.DBHelper.OpenHelper __this = Java.Lang.Object.GetObject<TransferQueue.DBHelper.OpenHelper> (native__this, JniHandleOwnership.DoNotTransfer);
					Android.Database.Sqlite.SQLiteDatabase p0 = Java.Lang.Object.GetObject<Android.Database.Sqlite.SQLiteDatabase> (native_p0, JniHandleOwnership.DoNotTransfer);
					__this.OnCreate (p0);
				}

				static IntPtr id_onCreate_Landroid_database_sqlite_SQLiteDatabase_;
				/// <summary>
				/// Overrides the platform OnCreate. A managed subclass calling base therefore
				/// reaches the Java OpenHelper.onCreate through the nonvirtual branch.
				/// </summary>
				[Register ("onCreate", "(Landroid/database/sqlite/SQLiteDatabase;)V", "GetOnCreate_Landroid_database_sqlite_SQLiteDatabase_Handler")]
				public override void OnCreate (Android.Database.Sqlite.SQLiteDatabase p0)
				{
					if (id_onCreate_Landroid_database_sqlite_SQLiteDatabase_ == IntPtr.Zero)
						id_onCreate_Landroid_database_sqlite_SQLiteDatabase_ = JNIEnv.GetMethodID (class_ref, "onCreate", "(Landroid/database/sqlite/SQLiteDatabase;)V");
					JValue[] args = new JValue[1];
					args[0] = new JValue (p0);
					if (GetType () == ThresholdType)
						JNIEnv.CallVoidMethod (Handle, id_onCreate_Landroid_database_sqlite_SQLiteDatabase_, args);
					else
						JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, id_onCreate_Landroid_database_sqlite_SQLiteDatabase_, args);
				}

				static Delegate cb_onUpgrade_Landroid_database_sqlite_SQLiteDatabase_II;
				static Delegate GetOnUpgrade_Landroid_database_sqlite_SQLiteDatabase_IIHandler ()
				{
					if (cb_onUpgrade_Landroid_database_sqlite_SQLiteDatabase_II == null)
						cb_onUpgrade_Landroid_database_sqlite_SQLiteDatabase_II = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int, int>) n_OnUpgrade_Landroid_database_sqlite_SQLiteDatabase_II);
					return cb_onUpgrade_Landroid_database_sqlite_SQLiteDatabase_II;
				}

				/// <summary>
				/// The database reference and the two ints come straight from Java's call and are
				/// passed on in the same order.
				/// </summary>
				static void n_OnUpgrade_Landroid_database_sqlite_SQLiteDatabase_II (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, int p2)
				{
					TransferQueue.DBHelper.OpenHelper __this = Java.Lang.Object.GetObject<TransferQueue.DBHelper.OpenHelper> (native__this, JniHandleOwnership.DoNotTransfer);
					Android.Database.Sqlite.SQLiteDatabase p0 = Java.Lang.Object.GetObject<Android.Database.Sqlite.SQLiteDatabase> (native_p0, JniHandleOwnership.DoNotTransfer);
					__this.OnUpgrade (p0, p1, p2);
				}

				static IntPtr id_onUpgrade_Landroid_database_sqlite_SQLiteDatabase_II;
				/// <summary>
				/// Arguments follow (SQLiteDatabase;II): the database, then p1, then p2, each
				/// placed in the JValue array at the matching index.
				/// </summary>
				[Register ("onUpgrade", "(Landroid/database/sqlite/SQLiteDatabase;II)V", "GetOnUpgrade_Landroid_database_sqlite_SQLiteDatabase_IIHandler")]
				public override void OnUpgrade (Android.Database.Sqlite.SQLiteDatabase p0, int p1, int p2)
				{
					if (id_onUpgrade_Landroid_database_sqlite_SQLiteDatabase_II == IntPtr.Zero)
						id_onUpgrade_Landroid_database_sqlite_SQLiteDatabase_II = JNIEnv.GetMethodID (class_ref, "onUpgrade", "(Landroid/database/sqlite/SQLiteDatabase;II)V");
					JValue[] args = new JValue[3];
					args[0] = new JValue (p0);
					args[1] = new JValue (p1);
					args[2] = new JValue (p2);
					if (GetType () == ThresholdType)
						JNIEnv.CallVoidMethod (Handle, id_onUpgrade_Landroid_database_sqlite_SQLiteDatabase_II, args);
					else
						JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, id_onUpgrade_Landroid_database_sqlite_SQLiteDatabase_II, args);
				}
			}
		}

		/// <summary>
		/// Derives from AsyncHttpResponseHandler. Its Java constructor takes the enclosing
		/// TransferQueue as the first parameter and a Message as the second.
		/// </summary>
		[Register ("com/renvario/queue/TransferQueue$KTHttpResponseHandler", DoNotGenerateAcw = true)]
		public class KTHttpResponseHandler : Com.Renvario.Network.Asynchttpclient.AsyncHttpResponseHandler {

			internal static IntPtr java_class_handle;
			internal static IntPtr class_ref {
				get { return JNIEnv.FindClass ("com/renvario/queue/TransferQueue$KTHttpResponseHandler", ref java_class_handle); }
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override Type ThresholdType {
				get { return typeof (TransferQueue.KTHttpResponseHandler); }
			}

			protected KTHttpResponseHandler (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			/// <summary>
			/// Cached ID of the constructor whose first parameter is a TransferQueue, used only for
			/// the exact type.
			/// </summary>
			static IntPtr id_ctor_Lcom_renvario_queue_TransferQueue_Lcom_renvario_queue_Message_;

			[Register (".ctor", "(Lcom/renvario/queue/TransferQueue;Lcom/renvario/queue/Message;)V", "")]
			public KTHttpResponseHandler (TransferQueue __self, Message p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				if (Handle != IntPtr.Zero)
					return;

				// Unlike the other constructors, the arguments are built before the branch,
				// because both paths pass the same two objects and no temporary reference needs
				// deleting.
				JValue[] args = new JValue[2];
				args[0] = new JValue (__self);
				args[1] = new JValue (p1);
				if (GetType () != typeof (TransferQueue.KTHttpResponseHandler)) {
					// The first parameter type comes from the class enclosing the subclass. For a
					// subclass nested in TransferQueue, the signature becomes
					// "(Lcom/renvario/queue/TransferQueue;Lcom/renvario/queue/Message;)V".
					string signature = "(L" + JNIEnv.GetJniName (GetType ().DeclaringType) + ";Lcom/renvario/queue/Message;)V";
					SetHandle (JNIEnv.CreateInstance (GetType (), signature, args), JniHandleOwnership.TransferLocalRef);
				} else {
					if (id_ctor_Lcom_renvario_queue_TransferQueue_Lcom_renvario_queue_Message_ == IntPtr.Zero)
						id_ctor_Lcom_renvario_queue_TransferQueue_Lcom_renvario_queue_Message_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Lcom/renvario/queue/TransferQueue;Lcom/renvario/queue/Message;)V");
					// For the exact type the fixed signature is used with NewObject, and SetHandle
					// takes over the returned local reference.
					SetHandle (JNIEnv.NewObject (class_ref, id_ctor_Lcom_renvario_queue_TransferQueue_Lcom_renvario_queue_Message_, args), JniHandleOwnership.TransferLocalRef);
				}
			}
		}

		/// <summary>
		/// Derives from Java.Lang.Thread with no members of its own. Managed code obtains one only
		/// by wrapping an existing Java reference through the constructor below.
		/// </summary>
		[Register ("com/renvario/queue/TransferQueue$RunnerThread", DoNotGenerateAcw = true)]
		public class RunnerThread : Java.Lang.Thread {

			protected RunnerThread (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}
		}
	}
}
