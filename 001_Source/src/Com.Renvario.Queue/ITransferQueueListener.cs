/*
 * Connects a Java transfer-queue listener interface with .NET in both directions. The invoker
 * wraps a Java object that implements the interface, so .NET calls reach that object through JNI.
 * It holds a global reference to the object's runtime class and looks up each Java method ID the
 * first time that method is called. The static n_ methods are the entry points for calls arriving
 * from Java: each turns the raw handles into managed objects and forwards the call to the managed
 * implementation, and each Get...Handler method builds its delegate once and then returns the
 * cached copy. The implementor is a Java-peered object that turns each callback into a call of one
 * of its EventHandler fields, passing a fixed sender and an EventArgs class that carries the
 * callback's arguments.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using System.Collections;

namespace Com.Renvario.Queue
{
	// Internal because the user should not be messing with it.
	[Register ("com/renvario/queue/ITransferQueueListener", DoNotGenerateAcw=true)]
	internal class ITransferQueueListenerInvoker : Java.Lang.Object, global::Com.Renvario.Queue.ITransferQueueListener {
		/// <summary>
		/// Static, so it is looked up once for the type and shared by every invoker. It refers to
		/// the interface class, and Validate only uses it to test whether an incoming object
		/// implements the interface.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass ("com/renvario/queue/ITransferQueueListener");
		/// <summary>
		/// Global reference to the wrapped object's own runtime class, not the interface class.
		/// Every per-instance method ID below is looked up against it, so it must stay valid until
		/// Dispose deletes it.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Returns the managed wrapper for a Java handle. The transfer argument says whether this
		/// call takes over the reference it is given or leaves it to the caller.
		/// </summary>
		public static new global::Com.Renvario.Queue.ITransferQueueListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Renvario.Queue.ITransferQueueListener> (handle, transfer);
		}

		/// <summary>
		/// Runs as the argument to the base constructor, so a handle whose object does not
		/// implement the interface throws InvalidCastException before the base takes the handle. On
		/// success the handle is passed on unchanged.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new System.InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.", JNIEnv.GetClassNameFromInstance (handle), "com.renvario.queue.ITransferQueueListener"));
			return handle;
		}

		/// <summary>
		/// Deletes the class reference before the base releases the object handle. Zeroing the
		/// field makes a second Dispose skip the delete, so the same global reference is never
		/// freed twice.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (class_ref);
			class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}
		
		/// <summary>
		/// The body reads Handle, which the base constructor set from the validated handle, so this
		/// order is required. GetObjectClass returns a local reference that is only valid during
		/// the current JNI frame. Promoting it to a global reference keeps it usable in later
		/// calls, and deleting the local copy keeps the JNI local reference table from filling up.
		/// </summary>
		public ITransferQueueListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Reports the per-instance class reference instead of the interface class held in
		/// java_class_ref.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Reports the invoker type itself, paired with the class reference above.
		/// </summary>
		protected override System.Type ThresholdType {
			get { return typeof (ITransferQueueListenerInvoker); }
		}

		/// <summary>
		/// Static cache for the delegate that routes Java's queueDidAddMessage into managed code.
		/// It stays null until its getter first runs and is then shared by all instances.
		/// </summary>
		static Delegate cb_queueDidAddMessage_Lcom_renvario_queue_IKTQueue_Lcom_renvario_queue_Message_;
		/// <summary>
		/// Builds the delegate on the first call and returns the cached one afterwards. The Action
		/// has four IntPtr parameters: the JNI environment, the receiver, and the two object
		/// arguments.
		/// </summary>
		static Delegate GetQueueDidAddMessage_Lcom_renvario_queue_IKTQueue_Lcom_renvario_queue_Message_Handler ()
		{
			if (cb_queueDidAddMessage_Lcom_renvario_queue_IKTQueue_Lcom_renvario_queue_Message_ == null)
				cb_queueDidAddMessage_Lcom_renvario_queue_IKTQueue_Lcom_renvario_queue_Message_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_QueueDidAddMessage_Lcom_renvario_queue_IKTQueue_Lcom_renvario_queue_Message_);
			return cb_queueDidAddMessage_Lcom_renvario_queue_IKTQueue_Lcom_renvario_queue_Message_;
		}

		/// <summary>
		/// Java passes every object as a raw handle. DoNotTransfer tells GetObject not to take
		/// ownership of those references, since Java still owns them. The receiver resolves to
		/// whatever managed object implements the interface, and the call goes to that object's
		/// QueueDidAddMessage.
		/// </summary>
		static void n_QueueDidAddMessage_Lcom_renvario_queue_IKTQueue_Lcom_renvario_queue_Message_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Renvario.Queue.ITransferQueueListener __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.Queue.ITransferQueueListener> (native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Renvario.Queue.IKTQueue p0 = global::Java.Lang.Object.GetObject<global::Com.Renvario.Queue.IKTQueue> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Renvario.Queue.Message p1 = global::Java.Lang.Object.GetObject<global::Com.Renvario.Queue.Message> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.QueueDidAddMessage (p0, p1);
		}

		/// <summary>
		/// Per-instance method ID cache. Zero means the ID has not been looked up yet.
		/// </summary>
		IntPtr id_queueDidAddMessage_Lcom_renvario_queue_IKTQueue_Lcom_renvario_queue_Message_;
		
		/// <summary>
		/// On the first call it resolves the ID by name and JNI signature.
		/// "(L...IKTQueue;L...Message;)V" means two object parameters and a void return. Each
		/// argument is then wrapped in a JValue and the Java method is invoked on Handle.
		/// </summary>
		public void QueueDidAddMessage (global::Com.Renvario.Queue.IKTQueue p0, global::Com.Renvario.Queue.Message p1)
		{
			if (id_queueDidAddMessage_Lcom_renvario_queue_IKTQueue_Lcom_renvario_queue_Message_ == IntPtr.Zero)
				id_queueDidAddMessage_Lcom_renvario_queue_IKTQueue_Lcom_renvario_queue_Message_ = JNIEnv.GetMethodID (class_ref, "queueDidAddMessage", "(Lcom/renvario/queue/IKTQueue;Lcom/renvario/queue/Message;)V");
			JNIEnv.CallVoidMethod  (Handle, id_queueDidAddMessage_Lcom_renvario_queue_IKTQueue_Lcom_renvario_queue_Message_, new JValue (p0), new JValue (p1));
		}

		/// <summary>
		/// Same lazy, shared delegate cache as above, for a callback that takes only the queue
		/// argument. The Action therefore has three IntPtr parameters.
		/// </summary>
		static Delegate cb_queueDidFinishedProcessing_Lcom_renvario_queue_IKTQueue_;
		static Delegate GetQueueDidFinishedProcessing_Lcom_renvario_queue_IKTQueue_Handler ()
		{
			if (cb_queueDidFinishedProcessing_Lcom_renvario_queue_IKTQueue_ == null)
				cb_queueDidFinishedProcessing_Lcom_renvario_queue_IKTQueue_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_QueueDidFinishedProcessing_Lcom_renvario_queue_IKTQueue_);
			return cb_queueDidFinishedProcessing_Lcom_renvario_queue_IKTQueue_;
		}

		/// <summary>
		/// Resolves the receiver and the queue handle without taking ownership, then forwards the
		/// call to the managed implementation.
		/// </summary>
		static void n_QueueDidFinishedProcessing_Lcom_renvario_queue_IKTQueue_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Renvario.Queue.ITransferQueueListener __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.Queue.ITransferQueueListener> (native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Renvario.Queue.IKTQueue p0 = global::Java.Lang.Object.GetObject<global::Com.Renvario.Queue.IKTQueue> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.QueueDidFinishedProcessing (p0);
		}

		IntPtr id_queueDidFinishedProcessing_Lcom_renvario_queue_IKTQueue_;
		/// <summary>
		/// Looks up the ID with signature "(Lcom/renvario/queue/IKTQueue;)V" on the first call,
		/// then makes a void call with the queue as its only argument.
		/// </summary>
		public void QueueDidFinishedProcessing (global::Com.Renvario.Queue.IKTQueue p0)
		{
			if (id_queueDidFinishedProcessing_Lcom_renvario_queue_IKTQueue_ == IntPtr.Zero)
				id_queueDidFinishedProcessing_Lcom_renvario_queue_IKTQueue_ = JNIEnv.GetMethodID (class_ref, "queueDidFinishedProcessing", "(Lcom/renvario/queue/IKTQueue;)V");
			JNIEnv.CallVoidMethod  (Handle, id_queueDidFinishedProcessing_Lcom_renvario_queue_IKTQueue_, new JValue (p0));
		}

		/// <summary>
		/// The argument is a Java boolean (JNI code Z). It arrives as a plain bool rather than a
		/// handle, so the Action takes bool in the last position.
		/// </summary>
		static Delegate cb_queueDidReachabilityChanged_Z;
		static Delegate GetQueueDidReachabilityChanged_ZHandler ()
		{
			if (cb_queueDidReachabilityChanged_Z == null)
				cb_queueDidReachabilityChanged_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_QueueDidReachabilityChanged_Z);
			return cb_queueDidReachabilityChanged_Z;
		}

		/// <summary>
		/// Only the receiver needs converting from a handle here. The bool is passed straight
		/// through to the managed implementation.
		/// </summary>
		static void n_QueueDidReachabilityChanged_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Renvario.Queue.ITransferQueueListener __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.Queue.ITransferQueueListener> (native__this, JniHandleOwnership.DoNotTransfer);
			__this.QueueDidReachabilityChanged (p0);
		}

		IntPtr id_queueDidReachabilityChanged_Z;
		/// <summary>
		/// The signature "(Z)V" matches one boolean parameter. JValue wraps the bool for the void
		/// call.
		/// </summary>
		public void QueueDidReachabilityChanged (bool p0)
		{
			if (id_queueDidReachabilityChanged_Z == IntPtr.Zero)
				id_queueDidReachabilityChanged_Z = JNIEnv.GetMethodID (class_ref, "queueDidReachabilityChanged", "(Z)V");
			JNIEnv.CallVoidMethod  (Handle, id_queueDidReachabilityChanged_Z, new JValue (p0));
		}

		/// <summary>
		/// The second argument is a boxed java.lang.Long, so it crosses JNI as an object handle and
		/// not as a primitive long. That is why the Action has four IntPtr parameters.
		/// </summary>
		static Delegate cb_queueDidRemoveMessage_Lcom_renvario_queue_IKTQueue_Ljava_lang_Long_;
		static Delegate GetQueueDidRemoveMessage_Lcom_renvario_queue_IKTQueue_Ljava_lang_Long_Handler ()
		{
			if (cb_queueDidRemoveMessage_Lcom_renvario_queue_IKTQueue_Ljava_lang_Long_ == null)
				cb_queueDidRemoveMessage_Lcom_renvario_queue_IKTQueue_Ljava_lang_Long_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_QueueDidRemoveMessage_Lcom_renvario_queue_IKTQueue_Ljava_lang_Long_);
			return cb_queueDidRemoveMessage_Lcom_renvario_queue_IKTQueue_Ljava_lang_Long_;
		}

		/// <summary>
		/// The Long handle is resolved to a Java.Lang.Long wrapper without taking ownership, just
		/// like the queue handle.
		/// </summary>
		static void n_QueueDidRemoveMessage_Lcom_renvario_queue_IKTQueue_Ljava_lang_Long_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Renvario.Queue.ITransferQueueListener __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.Queue.ITransferQueueListener> (native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Renvario.Queue.IKTQueue p0 = global::Java.Lang.Object.GetObject<global::Com.Renvario.Queue.IKTQueue> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Long p1 = global::Java.Lang.Object.GetObject<global::Java.Lang.Long> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.QueueDidRemoveMessage (p0, p1);
		}

		IntPtr id_queueDidRemoveMessage_Lcom_renvario_queue_IKTQueue_Ljava_lang_Long_;
		/// <summary>
		/// The Ljava/lang/Long; entry in the signature must match the boxed type. A primitive J
		/// signature would resolve to a different Java method.
		/// </summary>
		public void QueueDidRemoveMessage (global::Com.Renvario.Queue.IKTQueue p0, global::Java.Lang.Long p1)
		{
			if (id_queueDidRemoveMessage_Lcom_renvario_queue_IKTQueue_Ljava_lang_Long_ == IntPtr.Zero)
				id_queueDidRemoveMessage_Lcom_renvario_queue_IKTQueue_Ljava_lang_Long_ = JNIEnv.GetMethodID (class_ref, "queueDidRemoveMessage", "(Lcom/renvario/queue/IKTQueue;Ljava/lang/Long;)V");
			JNIEnv.CallVoidMethod  (Handle, id_queueDidRemoveMessage_Lcom_renvario_queue_IKTQueue_Ljava_lang_Long_, new JValue (p0), new JValue (p1));
		}

		/// <summary>
		/// Delegate cache for the resume callback. The queue is its only argument.
		/// </summary>
		static Delegate cb_queueDidResume_Lcom_renvario_queue_IKTQueue_;
		static Delegate GetQueueDidResume_Lcom_renvario_queue_IKTQueue_Handler ()
		{
			if (cb_queueDidResume_Lcom_renvario_queue_IKTQueue_ == null)
				cb_queueDidResume_Lcom_renvario_queue_IKTQueue_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_QueueDidResume_Lcom_renvario_queue_IKTQueue_);
			return cb_queueDidResume_Lcom_renvario_queue_IKTQueue_;
		}

		static void n_QueueDidResume_Lcom_renvario_queue_IKTQueue_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Renvario.Queue.ITransferQueueListener __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.Queue.ITransferQueueListener> (native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Renvario.Queue.IKTQueue p0 = global::Java.Lang.Object.GetObject<global::Com.Renvario.Queue.IKTQueue> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.QueueDidResume (p0);
		}

		IntPtr id_queueDidResume_Lcom_renvario_queue_IKTQueue_;
		/// <summary>
		/// Same lazy lookup and void call pattern, for queueDidResume.
		/// </summary>
		public void QueueDidResume (global::Com.Renvario.Queue.IKTQueue p0)
		{
			if (id_queueDidResume_Lcom_renvario_queue_IKTQueue_ == IntPtr.Zero)
				id_queueDidResume_Lcom_renvario_queue_IKTQueue_ = JNIEnv.GetMethodID (class_ref, "queueDidResume", "(Lcom/renvario/queue/IKTQueue;)V");
			JNIEnv.CallVoidMethod  (Handle, id_queueDidResume_Lcom_renvario_queue_IKTQueue_, new JValue (p0));
		}

		/// <summary>
		/// Delegate cache for the start callback. The queue is its only argument.
		/// </summary>
		static Delegate cb_queueDidStart_Lcom_renvario_queue_IKTQueue_;
		static Delegate GetQueueDidStart_Lcom_renvario_queue_IKTQueue_Handler ()
		{
			if (cb_queueDidStart_Lcom_renvario_queue_IKTQueue_ == null)
				cb_queueDidStart_Lcom_renvario_queue_IKTQueue_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_QueueDidStart_Lcom_renvario_queue_IKTQueue_);
			return cb_queueDidStart_Lcom_renvario_queue_IKTQueue_;
		}

		static void n_QueueDidStart_Lcom_renvario_queue_IKTQueue_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Renvario.Queue.ITransferQueueListener __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.Queue.ITransferQueueListener> (native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Renvario.Queue.IKTQueue p0 = global::Java.Lang.Object.GetObject<global::Com.Renvario.Queue.IKTQueue> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.QueueDidStart (p0);
		}

		IntPtr id_queueDidStart_Lcom_renvario_queue_IKTQueue_;
		/// <summary>
		/// Resolves queueDidStart once per instance, then calls it with the queue argument.
		/// </summary>
		public void QueueDidStart (global::Com.Renvario.Queue.IKTQueue p0)
		{
			if (id_queueDidStart_Lcom_renvario_queue_IKTQueue_ == IntPtr.Zero)
				id_queueDidStart_Lcom_renvario_queue_IKTQueue_ = JNIEnv.GetMethodID (class_ref, "queueDidStart", "(Lcom/renvario/queue/IKTQueue;)V");
			JNIEnv.CallVoidMethod  (Handle, id_queueDidStart_Lcom_renvario_queue_IKTQueue_, new JValue (p0));
		}

		/// <summary>
		/// Delegate cache for the stop callback. The queue is its only argument.
		/// </summary>
		static Delegate cb_queueDidStop_Lcom_renvario_queue_IKTQueue_;
		static Delegate GetQueueDidStop_Lcom_renvario_queue_IKTQueue_Handler ()
		{
			if (cb_queueDidStop_Lcom_renvario_queue_IKTQueue_ == null)
				cb_queueDidStop_Lcom_renvario_queue_IKTQueue_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_QueueDidStop_Lcom_renvario_queue_IKTQueue_);
			return cb_queueDidStop_Lcom_renvario_queue_IKTQueue_;
		}

		static void n_QueueDidStop_Lcom_renvario_queue_IKTQueue_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Renvario.Queue.ITransferQueueListener __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.Queue.ITransferQueueListener> (native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Renvario.Queue.IKTQueue p0 = global::Java.Lang.Object.GetObject<global::Com.Renvario.Queue.IKTQueue> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.QueueDidStop (p0);
		}

		IntPtr id_queueDidStop_Lcom_renvario_queue_IKTQueue_;
		/// <summary>
		/// Resolves queueDidStop once per instance, then calls it with the queue argument.
		/// </summary>
		public void QueueDidStop (global::Com.Renvario.Queue.IKTQueue p0)
		{
			if (id_queueDidStop_Lcom_renvario_queue_IKTQueue_ == IntPtr.Zero)
				id_queueDidStop_Lcom_renvario_queue_IKTQueue_ = JNIEnv.GetMethodID (class_ref, "queueDidStop", "(Lcom/renvario/queue/IKTQueue;)V");
			JNIEnv.CallVoidMethod  (Handle, id_queueDidStop_Lcom_renvario_queue_IKTQueue_, new JValue (p0));
		}

		/// <summary>
		/// Same layout as the remove callback: a queue handle plus a boxed Long handle.
		/// </summary>
		static Delegate cb_queueDidTransferElementFailed_Lcom_renvario_queue_IKTQueue_Ljava_lang_Long_;
		static Delegate GetQueueDidTransferElementFailed_Lcom_renvario_queue_IKTQueue_Ljava_lang_Long_Handler ()
		{
			if (cb_queueDidTransferElementFailed_Lcom_renvario_queue_IKTQueue_Ljava_lang_Long_ == null)
				cb_queueDidTransferElementFailed_Lcom_renvario_queue_IKTQueue_Ljava_lang_Long_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_QueueDidTransferElementFailed_Lcom_renvario_queue_IKTQueue_Ljava_lang_Long_);
			return cb_queueDidTransferElementFailed_Lcom_renvario_queue_IKTQueue_Ljava_lang_Long_;
		}

		/// <summary>
		/// Resolves both argument handles without taking ownership and forwards them unchanged.
		/// </summary>
		static void n_QueueDidTransferElementFailed_Lcom_renvario_queue_IKTQueue_Ljava_lang_Long_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Renvario.Queue.ITransferQueueListener __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.Queue.ITransferQueueListener> (native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Renvario.Queue.IKTQueue p0 = global::Java.Lang.Object.GetObject<global::Com.Renvario.Queue.IKTQueue> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Long p1 = global::Java.Lang.Object.GetObject<global::Java.Lang.Long> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.QueueDidTransferElementFailed (p0, p1);
		}

		IntPtr id_queueDidTransferElementFailed_Lcom_renvario_queue_IKTQueue_Ljava_lang_Long_;
		/// <summary>
		/// The method name and signature must match the Java interface exactly. A mismatch would
		/// make the GetMethodID lookup fail on the first call.
		/// </summary>
		public void QueueDidTransferElementFailed (global::Com.Renvario.Queue.IKTQueue p0, global::Java.Lang.Long p1)
		{
			if (id_queueDidTransferElementFailed_Lcom_renvario_queue_IKTQueue_Ljava_lang_Long_ == IntPtr.Zero)
				id_queueDidTransferElementFailed_Lcom_renvario_queue_IKTQueue_Ljava_lang_Long_ = JNIEnv.GetMethodID (class_ref, "queueDidTransferElementFailed", "(Lcom/renvario/queue/IKTQueue;Ljava/lang/Long;)V");
			JNIEnv.CallVoidMethod  (Handle, id_queueDidTransferElementFailed_Lcom_renvario_queue_IKTQueue_Ljava_lang_Long_, new JValue (p0), new JValue (p1));
		}
	}

	// Class that defines what the args are for QueueDidAddMessage
	public class QueueDidAddMessageEventArgs : EventArgs
	{

		/// <summary>
		/// Stores the queue and the message exactly as the callback received them. They are exposed
		/// read-only through P0 and P1.
		/// </summary>
		public QueueDidAddMessageEventArgs (global::Com.Renvario.Queue.IKTQueue p0, global::Com.Renvario.Queue.Message p1)
		{
			this.p0 = p0;
			this.p1 = p1;
		}

		global::Com.Renvario.Queue.IKTQueue p0;
		public global::Com.Renvario.Queue.IKTQueue P0 {
			get { return p0; }
		}

		global::Com.Renvario.Queue.Message p1;
		public global::Com.Renvario.Queue.Message P1 {
			get { return p1; }
		}
	}

	/// <summary>
	/// Carries only the queue, for the finished-processing callback.
	/// </summary>
	public class QueueDidFinishedProcessingEventArgs : EventArgs
	{

		public QueueDidFinishedProcessingEventArgs (global::Com.Renvario.Queue.IKTQueue p0)
		{
			this.p0 = p0;
		}

		global::Com.Renvario.Queue.IKTQueue p0;
		public global::Com.Renvario.Queue.IKTQueue P0 {
			get { return p0; }
		}
	}

	/// <summary>
	/// Carries the single boolean from the reachability callback as P0.
	/// </summary>
	public class QueueDidReachabilityChangedEventArgs : EventArgs
	{

		public QueueDidReachabilityChangedEventArgs (bool p0)
		{
			this.p0 = p0;
		}

		bool p0;
		public bool P0 {
			get { return p0; }
		}
	}

	/// <summary>
	/// P1 stays a Java.Lang.Long wrapper and is not unboxed to a .NET long, so handlers convert it
	/// themselves.
	/// </summary>
	public class QueueDidRemoveMessageEventArgs : EventArgs
	{

		public QueueDidRemoveMessageEventArgs (global::Com.Renvario.Queue.IKTQueue p0, global::Java.Lang.Long p1)
		{
			this.p0 = p0;
			this.p1 = p1;
		}

		global::Com.Renvario.Queue.IKTQueue p0;
		public global::Com.Renvario.Queue.IKTQueue P0 {
			get { return p0; }
		}

		global::Java.Lang.Long p1;
		public global::Java.Lang.Long P1 {
			get { return p1; }
		}
	}

	/// <summary>
	/// Carries the queue for the resume callback.
	/// </summary>
	public class QueueDidResumeEventArgs : EventArgs
	{

		public QueueDidResumeEventArgs (global::Com.Renvario.Queue.IKTQueue p0)
		{
			this.p0 = p0;
		}

		global::Com.Renvario.Queue.IKTQueue p0;
		public global::Com.Renvario.Queue.IKTQueue P0 {
			get { return p0; }
		}
	}

	/// <summary>
	/// Carries the queue for the start callback.
	/// </summary>
	public class QueueDidStartEventArgs : EventArgs
	{

		public QueueDidStartEventArgs (global::Com.Renvario.Queue.IKTQueue p0)
		{
			this.p0 = p0;
		}

		global::Com.Renvario.Queue.IKTQueue p0;
		public global::Com.Renvario.Queue.IKTQueue P0 {
			get { return p0; }
		}
	}

	/// <summary>
	/// Carries the queue for the stop callback.
	/// </summary>
	public class QueueDidStopEventArgs : EventArgs
	{

		public QueueDidStopEventArgs (global::Com.Renvario.Queue.IKTQueue p0)
		{
			this.p0 = p0;
		}

		global::Com.Renvario.Queue.IKTQueue p0;
		public global::Com.Renvario.Queue.IKTQueue P0 {
			get { return p0; }
		}
	}

	/// <summary>
	/// Like the remove-message arguments: the queue plus the boxed Long exactly as Java passed it.
	/// </summary>
	public class QueueDidTransferElementFailedEventArgs : EventArgs
	{

		public QueueDidTransferElementFailedEventArgs (global::Com.Renvario.Queue.IKTQueue p0, global::Java.Lang.Long p1)
		{
			this.p0 = p0;
			this.p1 = p1;
		}

		global::Com.Renvario.Queue.IKTQueue p0;
		public global::Com.Renvario.Queue.IKTQueue P0 {
			get { return p0; }
		}

		global::Java.Lang.Long p1;
		public global::Java.Lang.Long P1 {
			get { return p1; }
		}
	}

	/// <summary>
	/// Names the Java peer class that this managed type is bound to. The constructor creates a new
	/// instance of that class through its no-argument constructor, and TransferLocalRef hands the
	/// returned local reference over to this object.
	/// </summary>
	[global::Android.Runtime.Register ("mono/com/renvario/queue/ITransferQueueListenerImplementor")]
	internal sealed class ITransferQueueListenerImplementor : global::Java.Lang.Object, global::Com.Renvario.Queue.ITransferQueueListener {

		/// <summary>
		/// The value passed as sender on every event this implementor raises. It is fixed when the
		/// object is constructed.
		/// </summary>
		object sender;

		public ITransferQueueListenerImplementor (object sender)
			: base (
				global::Android.Runtime.JNIEnv.CreateInstance ("mono/com/renvario/queue/ITransferQueueListenerImplementor", "()V"), 
				global::Android.Runtime.JniHandleOwnership.TransferLocalRef)
		{
			this.sender = sender;
		}

		// Equal to: public void queueDidAddMessage(com.renvario.queue.IKTQueue p0, com.renvario.queue.Message p1)
		public void QueueDidAddMessage (global::Com.Renvario.Queue.IKTQueue p0, global::Com.Renvario.Queue.Message p1)
		{
			// With no subscriber the callback does nothing and no EventArgs object is allocated.
			// With a subscriber, every delegate combined into the field is invoked with the stored
			// sender.
			if (QueueDidAddMessageHandler != null)
				QueueDidAddMessageHandler (this.sender, new QueueDidAddMessageEventArgs (p0, p1));
		}

		// Equal to: public void queueDidFinishedProcessing(com.renvario.queue.IKTQueue p0)
		public void QueueDidFinishedProcessing (global::Com.Renvario.Queue.IKTQueue p0)
		{
			// Same pattern: the callback is ignored when no handler is set.
			if (QueueDidFinishedProcessingHandler != null)
				QueueDidFinishedProcessingHandler (this.sender, new QueueDidFinishedProcessingEventArgs (p0));
		}

		// Equal to: public void queueDidReachabilityChanged(boolean p0)
		public void QueueDidReachabilityChanged (bool p0)
		{
			// Wraps the boolean in its EventArgs only when a handler exists.
			if (QueueDidReachabilityChangedHandler != null)
				QueueDidReachabilityChangedHandler (this.sender, new QueueDidReachabilityChangedEventArgs (p0));
		}

		// Equal to: public void queueDidRemoveMessage(com.renvario.queue.IKTQueue p0, java.lang.Long p1)
		public void QueueDidRemoveMessage (global::Com.Renvario.Queue.IKTQueue p0, global::Java.Lang.Long p1)
		{
			// Forwards the queue and the boxed Long to the handler, if one is set.
			if (QueueDidRemoveMessageHandler != null)
				QueueDidRemoveMessageHandler (this.sender, new QueueDidRemoveMessageEventArgs (p0, p1));
		}

		// Equal to: public void queueDidResume(com.renvario.queue.IKTQueue p0)
		public void QueueDidResume (global::Com.Renvario.Queue.IKTQueue p0)
		{
			if (QueueDidResumeHandler != null)
				QueueDidResumeHandler (this.sender, new QueueDidResumeEventArgs (p0));
		}

		// Equal to: public void queueDidStart(com.renvario.queue.IKTQueue p0)
		public void QueueDidStart (global::Com.Renvario.Queue.IKTQueue p0)
		{
			if (QueueDidStartHandler != null)
				QueueDidStartHandler (this.sender, new QueueDidStartEventArgs (p0));
		}

		// Equal to: public void queueDidStop(com.renvario.queue.IKTQueue p0)
		public void QueueDidStop (global::Com.Renvario.Queue.IKTQueue p0)
		{
			if (QueueDidStopHandler != null)
				QueueDidStopHandler (this.sender, new QueueDidStopEventArgs (p0));
		}

		// Equal to:  public void queueDidTransferElementFailed(com.renvario.queue.IKTQueue p0, java.lang.Long p1)
		public void QueueDidTransferElementFailed (global::Com.Renvario.Queue.IKTQueue p0, global::Java.Lang.Long p1)
		{
			// Forwards the queue and the boxed Long to the failure handler, if one is set.
			if (QueueDidTransferElementFailedHandler != null)
				QueueDidTransferElementFailedHandler (this.sender, new QueueDidTransferElementFailedEventArgs (p0, p1));
		}

		/// <summary>
		/// Returns true only when all eight handler fields are null. For example, if only
		/// QueueDidStopHandler is set, the chain stops at that term and the result is false.
		/// Passing a null value throws NullReferenceException on the first field read.
		/// </summary>
		internal static bool __IsEmpty (ITransferQueueListenerImplementor value)
		{
			return (((((((value.QueueDidAddMessageHandler == null && value.QueueDidFinishedProcessingHandler == null) && value.QueueDidReachabilityChangedHandler == null) && value.QueueDidRemoveMessageHandler == null) && value.QueueDidResumeHandler == null) && value.QueueDidStartHandler == null) && value.QueueDidStopHandler == null) && value.QueueDidTransferElementFailedHandler == null);
		}

		/// <summary>
		/// These are public fields rather than events, so callers add and remove delegates directly
		/// with += and -=. Each callback method reads only its own field, and __IsEmpty checks all
		/// eight.
		/// </summary>
		public EventHandler<QueueDidAddMessageEventArgs> QueueDidAddMessageHandler;
		public EventHandler<QueueDidFinishedProcessingEventArgs> QueueDidFinishedProcessingHandler;
		public EventHandler<QueueDidReachabilityChangedEventArgs> QueueDidReachabilityChangedHandler;
		public EventHandler<QueueDidRemoveMessageEventArgs> QueueDidRemoveMessageHandler;
		public EventHandler<QueueDidResumeEventArgs> QueueDidResumeHandler;
		public EventHandler<QueueDidStartEventArgs> QueueDidStartHandler;
		public EventHandler<QueueDidStopEventArgs> QueueDidStopHandler;
		public EventHandler<QueueDidTransferElementFailedEventArgs> QueueDidTransferElementFailedHandler;
	}
}
