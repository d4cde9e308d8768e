/*
 * Bridges the Java listener interface for message stack monitor callbacks to .NET in both
 * directions. The invoker wraps a Java object that implements the interface, so managed callers
 * reach it through JNI method calls, while its static n_ methods take calls arriving from Java and
 * forward them to a managed implementation. The implementor goes the other way: Java calls on its
 * peer arrive at the three interface methods, and each raises the matching EventHandler with a new
 * EventArgs carrying the monitor and the message. All three callbacks share one shape, a monitor
 * and a message with no return value.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Com.Renvario.Queue {
	/// <summary>
	/// Wraps a Java object that is known only through the interface; DoNotGenerateAcw marks that no
	/// Android callable wrapper is made for this class.
	/// </summary>
	[global::Android.Runtime.Register ("com/renvario/queue/IMessageStackMonitorListener", DoNotGenerateAcw=true)]
	internal class IMessageStackMonitorListenerInvoker : global::Java.Lang.Object, IMessageStackMonitorListener {
		/// <summary>
		/// Global reference to the wrapped object's runtime class, taken in the constructor and
		/// released in Dispose; the method IDs for the calls below are looked up against it.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Resolves a raw JNI handle to its managed IMessageStackMonitorListener view; transfer
		/// tells the runtime whether it now owns the caller's reference.
		/// </summary>
		public static global::Com.Renvario.Queue.IMessageStackMonitorListener GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Renvario.Queue.IMessageStackMonitorListener> (handle, transfer);
		}

		/// <summary>
		/// Runs as the argument to the base constructor, so a handle whose object does not
		/// implement the Java interface throws InvalidCastException before any wrapper state is set
		/// up; the message names the object's actual Java class.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (String.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.renvario.queue.IMessageStackMonitorListener"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Zeroing after the delete means a repeated Dispose does not free the same global
			// reference twice; the base class then finishes disposal.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IMessageStackMonitorListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass yields a local reference that is valid only in the current native
			// frame, so it is promoted to a global reference that can outlive this call, and the
			// local one is freed at once to keep the local reference table from filling.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Gives the Java.Lang.Object base the concrete class of the wrapped object rather than the
		/// interface class held in java_class_ref.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return this.class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (IMessageStackMonitorListenerInvoker); }
		}

		/// <summary>
		/// Callback delegate for onMessageAdded, built on first request by the method below and
		/// reused afterwards; being static, one delegate serves all instances.
		/// </summary>
		static Delegate cb_onMessageAdded_Lcom_renvario_queue_MessageStackMonitor_Lcom_renvario_queue_Message_;
		/// <summary>
		/// Wraps n_OnMessageAdded through JNINativeWrapper.CreateDelegate; the cast to an Action of
		/// four IntPtr values must match the native entry's parameters (environment, target,
		/// monitor, message).
		/// </summary>
		static Delegate GetOnMessageAdded_Lcom_renvario_queue_MessageStackMonitor_Lcom_renvario_queue_Message_Handler ()
		{
			if (cb_onMessageAdded_Lcom_renvario_queue_MessageStackMonitor_Lcom_renvario_queue_Message_ == null)
				cb_onMessageAdded_Lcom_renvario_queue_MessageStackMonitor_Lcom_renvario_queue_Message_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_OnMessageAdded_Lcom_renvario_queue_MessageStackMonitor_Lcom_renvario_queue_Message_);
			return cb_onMessageAdded_Lcom_renvario_queue_MessageStackMonitor_Lcom_renvario_queue_Message_;
		}

		/// <summary>
		/// Entry point for a Java call on a managed listener: each handle is resolved to its
		/// managed object with DoNotTransfer, because the references belong to the Java caller for
		/// the length of the call, and the interface method then runs on the resolved target.
		/// </summary>
		static void n_OnMessageAdded_Lcom_renvario_queue_MessageStackMonitor_Lcom_renvario_queue_Message_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Renvario.Queue.IMessageStackMonitorListener __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.Queue.IMessageStackMonitorListener> (native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Renvario.Queue.MessageStackMonitor p0 = global::Java.Lang.Object.GetObject<global::Com.Renvario.Queue.MessageStackMonitor> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Renvario.Queue.Message p1 = global::Java.Lang.Object.GetObject<global::Com.Renvario.Queue.Message> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.OnMessageAdded (p0, p1);
		}

		/// <summary>
		/// Method ID for onMessageAdded, looked up once per wrapper instance against class_ref and
		/// kept while the instance lives.
		/// </summary>
		IntPtr id_onMessageAdded_Lcom_renvario_queue_MessageStackMonitor_Lcom_renvario_queue_Message_;
		/// <summary>
		/// Calls the Java method on the wrapped object; the signature string must match the Java
		/// declaration exactly (two object parameters, void return) or GetMethodID fails. Each
		/// argument is passed as a JValue built from its managed peer.
		/// </summary>
		public unsafe void OnMessageAdded (global::Com.Renvario.Queue.MessageStackMonitor p0, global::Com.Renvario.Queue.Message p1)
		{
			if (id_onMessageAdded_Lcom_renvario_queue_MessageStackMonitor_Lcom_renvario_queue_Message_ == IntPtr.Zero)
				id_onMessageAdded_Lcom_renvario_queue_MessageStackMonitor_Lcom_renvario_queue_Message_ = JNIEnv.GetMethodID (class_ref, "onMessageAdded", "(Lcom/renvario/queue/MessageStackMonitor;Lcom/renvario/queue/Message;)V");
			JNIEnv.CallVoidMethod (Handle, id_onMessageAdded_Lcom_renvario_queue_MessageStackMonitor_Lcom_renvario_queue_Message_, new JValue (p0), new JValue (p1));
		}

		static Delegate cb_onMessageRemoved_Lcom_renvario_queue_MessageStackMonitor_Lcom_renvario_queue_Message_;
		/// <summary>
		/// Same lazy, cached delegate pattern as for the added callback, here for removals.
		/// </summary>
		static Delegate GetOnMessageRemoved_Lcom_renvario_queue_MessageStackMonitor_Lcom_renvario_queue_Message_Handler ()
		{
			if (cb_onMessageRemoved_Lcom_renvario_queue_MessageStackMonitor_Lcom_renvario_queue_Message_ == null)
				cb_onMessageRemoved_Lcom_renvario_queue_MessageStackMonitor_Lcom_renvario_queue_Message_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_OnMessageRemoved_Lcom_renvario_queue_MessageStackMonitor_Lcom_renvario_queue_Message_);
			return cb_onMessageRemoved_Lcom_renvario_queue_MessageStackMonitor_Lcom_renvario_queue_Message_;
		}

		/// <summary>
		/// Resolves all three handles without taking ownership and forwards to OnMessageRemoved on
		/// the managed target.
		/// </summary>
		static void n_OnMessageRemoved_Lcom_renvario_queue_MessageStackMonitor_Lcom_renvario_queue_Message_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Renvario.Queue.IMessageStackMonitorListener __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.Queue.IMessageStackMonitorListener> (native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Renvario.Queue.MessageStackMonitor p0 = global::Java.Lang.Object.GetObject<global::Com.Renvario.Queue.MessageStackMonitor> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Renvario.Queue.Message p1 = global::Java.Lang.Object.GetObject<global::Com.Renvario.Queue.Message> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.OnMessageRemoved (p0, p1);
		}

		IntPtr id_onMessageRemoved_Lcom_renvario_queue_MessageStackMonitor_Lcom_renvario_queue_Message_;
		/// <summary>
		/// Looks up onMessageRemoved once per instance, then calls it on the Java object with the
		/// monitor and the message.
		/// </summary>
		public unsafe void OnMessageRemoved (global::Com.Renvario.Queue.MessageStackMonitor p0, global::Com.Renvario.Queue.Message p1)
		{
			if (id_onMessageRemoved_Lcom_renvario_queue_MessageStackMonitor_Lcom_renvario_queue_Message_ == IntPtr.Zero)
				id_onMessageRemoved_Lcom_renvario_queue_MessageStackMonitor_Lcom_renvario_queue_Message_ = JNIEnv.GetMethodID (class_ref, "onMessageRemoved", "(Lcom/renvario/queue/MessageStackMonitor;Lcom/renvario/queue/Message;)V");
			JNIEnv.CallVoidMethod (Handle, id_onMessageRemoved_Lcom_renvario_queue_MessageStackMonitor_Lcom_renvario_queue_Message_, new JValue (p0), new JValue (p1));
		}

		static Delegate cb_onMessageStatusChanged_Lcom_renvario_queue_MessageStackMonitor_Lcom_renvario_queue_Message_;
		/// <summary>
		/// Same lazy, cached delegate pattern, here for status changes.
		/// </summary>
		static Delegate GetOnMessageStatusChanged_Lcom_renvario_queue_MessageStackMonitor_Lcom_renvario_queue_Message_Handler ()
		{
			if (cb_onMessageStatusChanged_Lcom_renvario_queue_MessageStackMonitor_Lcom_renvario_queue_Message_ == null)
				cb_onMessageStatusChanged_Lcom_renvario_queue_MessageStackMonitor_Lcom_renvario_queue_Message_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_OnMessageStatusChanged_Lcom_renvario_queue_MessageStackMonitor_Lcom_renvario_queue_Message_);
			return cb_onMessageStatusChanged_Lcom_renvario_queue_MessageStackMonitor_Lcom_renvario_queue_Message_;
		}

		/// <summary>
		/// Resolves the handles without taking ownership and forwards to OnMessageStatusChanged on
		/// the managed target.
		/// </summary>
		static void n_OnMessageStatusChanged_Lcom_renvario_queue_MessageStackMonitor_Lcom_renvario_queue_Message_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Renvario.Queue.IMessageStackMonitorListener __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.Queue.IMessageStackMonitorListener> (native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Renvario.Queue.MessageStackMonitor p0 = global::Java.Lang.Object.GetObject<global::Com.Renvario.Queue.MessageStackMonitor> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Renvario.Queue.Message p1 = global::Java.Lang.Object.GetObject<global::Com.Renvario.Queue.Message> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.OnMessageStatusChanged (p0, p1);
		}

		IntPtr id_onMessageStatusChanged_Lcom_renvario_queue_MessageStackMonitor_Lcom_renvario_queue_Message_;
		/// <summary>
		/// Looks up onMessageStatusChanged once per instance, then calls it on the Java object with
		/// the same two arguments.
		/// </summary>
		public unsafe void OnMessageStatusChanged (global::Com.Renvario.Queue.MessageStackMonitor p0, global::Com.Renvario.Queue.Message p1)
		{
			if (id_onMessageStatusChanged_Lcom_renvario_queue_MessageStackMonitor_Lcom_renvario_queue_Message_ == IntPtr.Zero)
				id_onMessageStatusChanged_Lcom_renvario_queue_MessageStackMonitor_Lcom_renvario_queue_Message_ = JNIEnv.GetMethodID (class_ref, "onMessageStatusChanged", "(Lcom/renvario/queue/MessageStackMonitor;Lcom/renvario/queue/Message;)V");
			JNIEnv.CallVoidMethod (Handle, id_onMessageStatusChanged_Lcom_renvario_queue_MessageStackMonitor_Lcom_renvario_queue_Message_, new JValue (p0), new JValue (p1));
		}

		/// <summary>
		/// Class of the Java interface, found when the type is first initialised; Validate checks
		/// handles against it, while class_ref holds each object's concrete class.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass ("com/renvario/queue/IMessageStackMonitorListener");
	}

	/// <summary>
	/// Arguments for the added event: P0 is the monitor and P1 the message passed to the callback,
	/// both set at construction and read-only afterwards.
	/// </summary>
	public class MessageAddedEventArgs : global::System.EventArgs {

		public MessageAddedEventArgs (global::Com.Renvario.Queue.MessageStackMonitor p0, global::Com.Renvario.Queue.Message p1)
		{
			this.p0 = p0;
			this.p1 = p1;
		}

		global::Com.Renvario.Queue.MessageStackMonitor p0;
		public global::Com.Renvario.Queue.MessageStackMonitor P0 {
			get { return p0; }
		}

		global::Com.Renvario.Queue.Message p1;
		public global::Com.Renvario.Queue.Message P1 {
			get { return p1; }
		}
	}

	/// <summary>
	/// Arguments for the removed event, with the same two read-only values as the added event.
	/// </summary>
	public class MessageRemovedEventArgs : global::System.EventArgs {

		public MessageRemovedEventArgs (global::Com.Renvario.Queue.MessageStackMonitor p0, global::Com.Renvario.Queue.Message p1)
		{
			this.p0 = p0;
			this.p1 = p1;
		}

		global::Com.Renvario.Queue.MessageStackMonitor p0;
		public global::Com.Renvario.Queue.MessageStackMonitor P0 {
			get { return p0; }
		}

		global::Com.Renvario.Queue.Message p1;
		public global::Com.Renvario.Queue.Message P1 {
			get { return p1; }
		}
	}

	/// <summary>
	/// Arguments for the status changed event, with the same two read-only values.
	/// </summary>
	public class MessageStatusChangedEventArgs : global::System.EventArgs {

		public MessageStatusChangedEventArgs (global::Com.Renvario.Queue.MessageStackMonitor p0, global::Com.Renvario.Queue.Message p1)
		{
			this.p0 = p0;
			this.p1 = p1;
		}

		global::Com.Renvario.Queue.MessageStackMonitor p0;
		public global::Com.Renvario.Queue.MessageStackMonitor P0 {
			get { return p0; }
		}

		global::Com.Renvario.Queue.Message p1;
		public global::Com.Renvario.Queue.Message P1 {
			get { return p1; }
		}
	}

	/// <summary>
	/// Managed side of a Java class that implements the listener; Java calls on its peer arrive at
	/// the three On methods, which turn them into .NET events.
	/// </summary>
	[global::Android.Runtime.Register ("mono/com/renvario/queue/IMessageStackMonitorListenerImplementor")]
	internal sealed class IMessageStackMonitorListenerImplementor : global::Java.Lang.Object, IMessageStackMonitorListener {
		/// <summary>
		/// Creates the Java peer through its no-argument constructor and takes over the returned
		/// local reference; sender is kept only to be passed on as the event source.
		/// </summary>
		public IMessageStackMonitorListenerImplementor (object sender) : base (
			global::Android.Runtime.JNIEnv.CreateInstance ("mono/com/renvario/queue/IMessageStackMonitorListenerImplementor", "()V"),
			JniHandleOwnership.TransferLocalRef)
		{
			this.sender = sender;
		}

		object sender;

#pragma warning disable 0169

		/// <summary>
		/// Handlers are public delegate fields, so subscribers combine or remove delegates on them
		/// directly; a null field means no subscriber for that callback.
		/// </summary>
		public EventHandler<global::Com.Renvario.Queue.MessageAddedEventArgs> OnMessageAddedHandler;
		public EventHandler<global::Com.Renvario.Queue.MessageRemovedEventArgs> OnMessageRemovedHandler;
		public EventHandler<global::Com.Renvario.Queue.MessageStatusChangedEventArgs> OnMessageStatusChangedHandler;

		public void OnMessageAdded (global::Com.Renvario.Queue.MessageStackMonitor p0, global::Com.Renvario.Queue.Message p1)
		{
			// Copying the field into a local before the null check means a handler removed on
			// another thread between the check and the call cannot become a null invocation. A new
			// EventArgs is built on every call.
			EventHandler<global::Com.Renvario.Queue.MessageAddedEventArgs> handler = OnMessageAddedHandler;
			if (handler != null)
				handler (sender, new global::Com.Renvario.Queue.MessageAddedEventArgs (p0, p1));
		}

		public void OnMessageRemoved (global::Com.Renvario.Queue.MessageStackMonitor p0, global::Com.Renvario.Queue.Message p1)
		{
			// Same copy-then-check pattern, raising the removed event.
			EventHandler<global::Com.Renvario.Queue.MessageRemovedEventArgs> handler = OnMessageRemovedHandler;
			if (handler != null)
				handler (sender, new global::Com.Renvario.Queue.MessageRemovedEventArgs (p0, p1));
		}

		public void OnMessageStatusChanged (global::Com.Renvario.Queue.MessageStackMonitor p0, global::Com.Renvario.Queue.Message p1)
		{
			// Same copy-then-check pattern, raising the status changed event.
			EventHandler<global::Com.Renvario.Queue.MessageStatusChangedEventArgs> handler = OnMessageStatusChangedHandler;
			if (handler != null)
				handler (sender, new global::Com.Renvario.Queue.MessageStatusChangedEventArgs (p0, p1));
		}
#pragma warning restore 0169

		/// <summary>
		/// True only when all three handlers are null, meaning the implementor has nothing to
		/// forward; any single remaining subscriber makes it false.
		/// </summary>
		internal static bool __IsEmpty (IMessageStackMonitorListenerImplementor value)
		{
			return value.OnMessageAddedHandler == null && value.OnMessageRemovedHandler == null && value.OnMessageStatusChangedHandler == null;
		}
	}
}
