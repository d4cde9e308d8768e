/*
 * Wraps a Java object implementing com.renvario.queue.RenvarioQueue so managed code can call
 * dequeue, both enqueue overloads and peek through JNI. Each outgoing call resolves its method ID
 * on the object's runtime class once, converts its arguments to local JNI references, and deletes
 * those references after the call. Each static n_ method serves the opposite direction: it finds
 * the managed implementation behind the Java instance, converts the Java arguments, and hands the
 * result back as a JNI value. class_ref is held from construction until Dispose, and every method
 * ID depends on it.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Com.Renvario.Queue {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.renvario.queue']/interface[@name='RenvarioQueue']"
	[global::Android.Runtime.Register ("com/renvario/queue/RenvarioQueue", DoNotGenerateAcw=true)]
	internal class IRenvarioQueueInvoker : global::Java.Lang.Object, global::Com.Renvario.Queue.IRenvarioQueue {
		/// <summary>
		/// Global reference to the wrapped object's runtime class rather than the interface class;
		/// all method IDs are looked up on it.
		/// </summary>
		IntPtr class_ref;

		public static global::Com.Renvario.Queue.IRenvarioQueue GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Renvario.Queue.IRenvarioQueue> (handle, transfer);
		}

		/// <summary>
		/// Checks the handle against the RenvarioQueue class before the base constructor stores it;
		/// on a mismatch it throws InvalidCastException naming the actual Java class.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.renvario.queue.RenvarioQueue"));
			return handle;
		}

		/// <summary>
		/// Deletes the class global reference and then zeroes the field, so a repeated call skips
		/// the delete.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IRenvarioQueueInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// The local class reference would not outlive the current JNI frame, so it is promoted
			// to a global reference.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		protected override IntPtr ThresholdClass {
			get { return this.class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (IRenvarioQueueInvoker); }
		}

		static Delegate cb_dequeue;
#pragma warning disable 0169
		static Delegate GetDequeueHandler ()
		{
			if (cb_dequeue == null)
				cb_dequeue = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Dequeue);
			return cb_dequeue;
		}

		/// <summary>
		/// Called from Java. The receiver is looked up without taking ownership, and the returned
		/// Message goes back to Java as a new local reference.
		/// </summary>
		static IntPtr n_Dequeue (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Renvario.Queue.IRenvarioQueue __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.Queue.IRenvarioQueue> (native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Dequeue ());
		}
#pragma warning restore 0169

		IntPtr id_dequeue;
		public global::Com.Renvario.Queue.Message Dequeue ()
		{
			if (id_dequeue == IntPtr.Zero)
				id_dequeue = JNIEnv.GetMethodID (class_ref, "dequeue", "()Lcom/renvario/queue/Message;");
			// CallObjectMethod returns a local reference, and the wrapper takes it over through
			// TransferLocalRef.
			return global::Java.Lang.Object.GetObject<global::Com.Renvario.Queue.Message> (JNIEnv.CallObjectMethod (Handle, id_dequeue), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_enqueue_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetEnqueue_Ljava_lang_String_Handler ()
		{
			if (cb_enqueue_Ljava_lang_String_ == null)
				cb_enqueue_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_Enqueue_Ljava_lang_String_);
			return cb_enqueue_Ljava_lang_String_;
		}

		static bool n_Enqueue_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Renvario.Queue.IRenvarioQueue __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.Queue.IRenvarioQueue> (native__this, JniHandleOwnership.DoNotTransfer);
			// The Java string is read into a managed string, and the caller keeps ownership of its
			// reference.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.Enqueue (p0);
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_enqueue_Ljava_lang_String_;
		public bool Enqueue (string p0)
		{
			if (id_enqueue_Ljava_lang_String_ == IntPtr.Zero)
				id_enqueue_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "enqueue", "(Ljava/lang/String;)Z");
			// A new Java string is made for the argument and deleted after the call, so local
			// references do not pile up across repeated enqueues.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JValue[] __args = new JValue [1];
			__args [0] = new JValue (native_p0);
			bool __ret = JNIEnv.CallBooleanMethod (Handle, id_enqueue_Ljava_lang_String_, __args);
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		static Delegate cb_enqueue_Ljava_util_Collection_;
#pragma warning disable 0169
		static Delegate GetEnqueue_Ljava_util_Collection_Handler ()
		{
			if (cb_enqueue_Ljava_util_Collection_ == null)
				cb_enqueue_Ljava_util_Collection_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_Enqueue_Ljava_util_Collection_);
			return cb_enqueue_Ljava_util_Collection_;
		}

		static bool n_Enqueue_Ljava_util_Collection_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Renvario.Queue.IRenvarioQueue __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.Queue.IRenvarioQueue> (native__this, JniHandleOwnership.DoNotTransfer);
			// The Java collection is wrapped as ICollection<string> and the caller keeps ownership
			// of its reference.
			global::System.Collections.Generic.ICollection<string> p0 = global::Android.Runtime.JavaCollection<string>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.Enqueue (p0);
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_enqueue_Ljava_util_Collection_;
		public bool Enqueue (System.Collections.Generic.ICollection<string> p0)
		{
			if (id_enqueue_Ljava_util_Collection_ == IntPtr.Zero)
				id_enqueue_Ljava_util_Collection_ = JNIEnv.GetMethodID (class_ref, "enqueue", "(Ljava/util/Collection;)Z");
			// Produces a local Java collection handle from the managed collection; the handle is
			// deleted once the boolean result has been read.
			IntPtr native_p0 = global::Android.Runtime.JavaCollection<string>.ToLocalJniHandle (p0);
			JValue[] __args = new JValue [1];
			__args [0] = new JValue (native_p0);
			bool __ret = JNIEnv.CallBooleanMethod (Handle, id_enqueue_Ljava_util_Collection_, __args);
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		static Delegate cb_peek;
#pragma warning disable 0169
		static Delegate GetPeekHandler ()
		{
			if (cb_peek == null)
				cb_peek = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Peek);
			return cb_peek;
		}

		static IntPtr n_Peek (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Renvario.Queue.IRenvarioQueue __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.Queue.IRenvarioQueue> (native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Peek ());
		}
#pragma warning restore 0169

		IntPtr id_peek;
		/// <summary>
		/// Follows the same pattern as Dequeue with its own cached ID; the wrapper takes over the
		/// local reference of the returned Message.
		/// </summary>
		public global::Com.Renvario.Queue.Message Peek ()
		{
			if (id_peek == IntPtr.Zero)
				id_peek = JNIEnv.GetMethodID (class_ref, "peek", "()Lcom/renvario/queue/Message;");
			return global::Java.Lang.Object.GetObject<global::Com.Renvario.Queue.Message> (JNIEnv.CallObjectMethod (Handle, id_peek), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Looks up the interface class once during type initialization; only Validate uses it.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass ("com/renvario/queue/RenvarioQueue");
	}

}
