/*
 * Lets managed code call the methods of a Java class through JNI, and lets Java call back into
 * managed overrides of those methods. Each Java method has three parts: a static method ID cached
 * on first use, a public virtual wrapper that makes the outgoing call, and a static n_ callback
 * whose delegate is built lazily by the Get…Handler named in its Register attribute. Every method
 * ID lookup goes through class_ref, which resolves the Java class once into java_class_handle.
 * Outgoing calls use virtual JNI dispatch only when the runtime type is exactly this class, and
 * nonvirtual dispatch otherwise. The class also acts as a java.util.Observer through Update.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Com.Renvario.Queue {
	/// <summary>
	/// DoNotGenerateAcw tells the build not to emit a Java wrapper for this type, because the Java
	/// class named here already exists.
	/// </summary>
	[global::Android.Runtime.Register ("com/renvario/queue/MessageStackMonitor", DoNotGenerateAcw=true)]
	public class MessageStackMonitor : global::Java.Lang.Object, global::Java.Util.IObserver {
		/// <summary>
		/// Stays zero until class_ref is first read; FindClass then stores the resolved class
		/// handle here through the ref argument.
		/// </summary>
		internal static new IntPtr java_class_handle;

		internal static new IntPtr class_ref {
			get {
				// Fills java_class_handle on the first access and reuses it after that, so
				// repeated reads do not repeat the class lookup.
				return global::Android.Runtime.JNIEnv.FindClass ("com/renvario/queue/MessageStackMonitor", ref java_class_handle);
			}
		}

		/// <summary>
		/// The wrappers compare against ThresholdType and ThresholdClass to choose between virtual
		/// and nonvirtual JNI calls.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (MessageStackMonitor); }
		}

		/// <summary>
		/// The runtime uses this constructor to wrap an existing Java reference; transfer says
		/// whether the new wrapper takes over that reference or leaves it with the caller.
		/// </summary>
		protected MessageStackMonitor (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : 
				base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Caches the Java constructor ID; it stays zero until the first direct construction of
		/// this exact type.
		/// </summary>
		static IntPtr id_ctor_Ljava_lang_String_;
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;)V", "")]
		public unsafe MessageStackMonitor (string p0) : 
				base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// A handle can already be set when Java created the object first and the runtime is
			// building its managed peer, so a second Java object must not be made.
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			// For a managed subclass, the Java object must be an instance of the subclass's own
			// registered Java type, so CreateInstance looks up the constructor from GetType()
			// rather than from this class.
			if (GetType () != typeof (MessageStackMonitor)) {
				SetHandle (global::Android.Runtime.JNIEnv.CreateInstance (GetType (), "(Ljava/lang/String;)V", new global::Android.Runtime.JValue (native_p0)), global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				return;
			}

			if (id_ctor_Ljava_lang_String_ == IntPtr.Zero)
				id_ctor_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;)V");
			// TransferLocalRef hands the new local reference to SetHandle, which becomes
			// responsible for it.
			SetHandle (global::Android.Runtime.JNIEnv.NewObject (class_ref, id_ctor_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
		}

		/// <summary>
		/// Each Java method has this pair: a lazily built callback delegate and a cached method ID,
		/// with null or zero meaning not yet created.
		/// </summary>
		static Delegate cb_addMessage_Lcom_renvario_queue_Message_;
		static IntPtr id_addMessage_Lcom_renvario_queue_Message_;

		/// <summary>
		/// Named as the third argument of AddMessage's Register attribute; the runtime calls it to
		/// get the delegate it binds to the Java method when a managed subclass overrides
		/// AddMessage.
		/// </summary>
		static Delegate GetAddMessage_Lcom_renvario_queue_Message_Handler ()
		{
			if (cb_addMessage_Lcom_renvario_queue_Message_ == null)
				cb_addMessage_Lcom_renvario_queue_Message_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_AddMessage_Lcom_renvario_queue_Message_);
			return cb_addMessage_Lcom_renvario_queue_Message_;
		}

		/// <summary>
		/// Java calls this when its addMessage reaches a managed override. The raw handles are
		/// wrapped with DoNotTransfer because the Java caller still owns them, and the call goes
		/// through the virtual AddMessage so that the override runs.
		/// </summary>
		static void n_AddMessage_Lcom_renvario_queue_Message_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Renvario.Queue.MessageStackMonitor __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.Queue.MessageStackMonitor> (native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Renvario.Queue.Message p0 = global::Java.Lang.Object.GetObject<global::Com.Renvario.Queue.Message> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.AddMessage (p0);
		}

		[global::Android.Runtime.Register ("addMessage", "(Lcom/renvario/queue/Message;)V", "GetAddMessage_Lcom_renvario_queue_Message_Handler")]
		public unsafe virtual void AddMessage (global::Com.Renvario.Queue.Message p0)
		{
			// The method ID is looked up once and reused, so each later call costs only the JNI
			// call itself.
			if (id_addMessage_Lcom_renvario_queue_Message_ == IntPtr.Zero)
				id_addMessage_Lcom_renvario_queue_Message_ = JNIEnv.GetMethodID (class_ref, "addMessage", "(Lcom/renvario/queue/Message;)V");
			// With exactly this type, a normal virtual call is made. For a subclass Foo that
			// overrides AddMessage and calls base.AddMessage, GetType() is Foo, so the nonvirtual
			// call runs this class's Java method instead of letting Java dispatch back into Foo's
			// override and recurse.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_addMessage_Lcom_renvario_queue_Message_, new JValue (p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_addMessage_Lcom_renvario_queue_Message_, new JValue (p0));
		}

		static Delegate cb_getMessageById_Ljava_lang_Long_;
		static IntPtr id_getMessageById_Ljava_lang_Long_;

		static Delegate GetGetMessageById_Ljava_lang_Long_Handler ()
		{
			if (cb_getMessageById_Ljava_lang_Long_ == null)
				cb_getMessageById_Ljava_lang_Long_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetMessageById_Ljava_lang_Long_);
			return cb_getMessageById_Ljava_lang_Long_;
		}

		/// <summary>
		/// The managed result is turned into a new local reference, which is returned to the Java
		/// caller.
		/// </summary>
		static IntPtr n_GetMessageById_Ljava_lang_Long_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Renvario.Queue.MessageStackMonitor __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.Queue.MessageStackMonitor> (native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Long p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Long> (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.GetMessageById (p0));
			return __ret;
		}

		[global::Android.Runtime.Register ("getMessageById", "(Ljava/lang/Long;)Lcom/renvario/queue/Message;", "GetGetMessageById_Ljava_lang_Long_Handler")]
		public unsafe virtual global::Com.Renvario.Queue.Message GetMessageById (global::Java.Lang.Long p0)
		{
			if (id_getMessageById_Ljava_lang_Long_ == IntPtr.Zero)
				id_getMessageById_Ljava_lang_Long_ = JNIEnv.GetMethodID (class_ref, "getMessageById", "(Ljava/lang/Long;)Lcom/renvario/queue/Message;");
			// The Java result comes back as a local reference, and TransferLocalRef lets GetObject
			// take it over so it is released with the wrapper.
			if (GetType () == ThresholdType)
				return global::Java.Lang.Object.GetObject<global::Com.Renvario.Queue.Message> (JNIEnv.CallObjectMethod  (Handle, id_getMessageById_Ljava_lang_Long_, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
			else
				return global::Java.Lang.Object.GetObject<global::Com.Renvario.Queue.Message> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_getMessageById_Ljava_lang_Long_, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_removeMessage_Ljava_lang_Long_;
		static IntPtr id_removeMessage_Ljava_lang_Long_;

		static Delegate GetRemoveMessage_Ljava_lang_Long_Handler ()
		{
			if (cb_removeMessage_Ljava_lang_Long_ == null)
				cb_removeMessage_Ljava_lang_Long_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_RemoveMessage_Ljava_lang_Long_);
			return cb_removeMessage_Ljava_lang_Long_;
		}

		/// <summary>
		/// Like the addMessage callback, it borrows both references from the Java caller and goes
		/// through the virtual RemoveMessage.
		/// </summary>
		static void n_RemoveMessage_Ljava_lang_Long_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Renvario.Queue.MessageStackMonitor __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.Queue.MessageStackMonitor> (native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Long p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Long> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.RemoveMessage (p0);
		}

		[global::Android.Runtime.Register ("removeMessage", "(Ljava/lang/Long;)V", "GetRemoveMessage_Ljava_lang_Long_Handler")]
		public unsafe virtual void RemoveMessage (global::Java.Lang.Long p0)
		{
			if (id_removeMessage_Ljava_lang_Long_ == IntPtr.Zero)
				id_removeMessage_Ljava_lang_Long_ = JNIEnv.GetMethodID (class_ref, "removeMessage", "(Ljava/lang/Long;)V");
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_removeMessage_Ljava_lang_Long_, new JValue (p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_removeMessage_Ljava_lang_Long_, new JValue (p0));
		}

		/// <summary>
		/// Holds the cached delegate and method ID for setMonitorListener.
		/// </summary>
		static Delegate cb_setMonitorListener_Lcom_renvario_queue_IMessageStackMonitorListener_;
		static IntPtr id_setMonitorListener_Lcom_renvario_queue_IMessageStackMonitorListener_;

		static Delegate GetSetMonitorListener_Lcom_renvario_queue_IMessageStackMonitorListener_Handler ()
		{
			if (cb_setMonitorListener_Lcom_renvario_queue_IMessageStackMonitorListener_ == null)
				cb_setMonitorListener_Lcom_renvario_queue_IMessageStackMonitorListener_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetMonitorListener_Lcom_renvario_queue_IMessageStackMonitorListener_);
			return cb_setMonitorListener_Lcom_renvario_queue_IMessageStackMonitorListener_;
		}

		static IntPtr n_SetMonitorListener_Lcom_renvario_queue_IMessageStackMonitorListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Renvario.Queue.MessageStackMonitor __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.Queue.MessageStackMonitor> (native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Renvario.Queue.IMessageStackMonitorListener p0 = global::Java.Lang.Object.GetObject<global::Com.Renvario.Queue.IMessageStackMonitorListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetMonitorListener (p0));
			return __ret;
		}

		/// <summary>
		/// The Java method returns a MessageStackMonitor, so calls can be chained. The returned
		/// wrapper is looked up from the Java reference and is not assumed to be this instance.
		/// </summary>
		[global::Android.Runtime.Register ("setMonitorListener", "(Lcom/renvario/queue/IMessageStackMonitorListener;)Lcom/renvario/queue/MessageStackMonitor;", "GetSetMonitorListener_Lcom_renvario_queue_IMessageStackMonitorListener_Handler")]
		public unsafe virtual global::Com.Renvario.Queue.MessageStackMonitor SetMonitorListener (global::Com.Renvario.Queue.IMessageStackMonitorListener p0)
		{
			if (id_setMonitorListener_Lcom_renvario_queue_IMessageStackMonitorListener_ == IntPtr.Zero)
				id_setMonitorListener_Lcom_renvario_queue_IMessageStackMonitorListener_ = JNIEnv.GetMethodID (class_ref, "setMonitorListener", "(Lcom/renvario/queue/IMessageStackMonitorListener;)Lcom/renvario/queue/MessageStackMonitor;");
			if (GetType () == ThresholdType)
				return global::Java.Lang.Object.GetObject<global::Com.Renvario.Queue.MessageStackMonitor> (JNIEnv.CallObjectMethod  (Handle, id_setMonitorListener_Lcom_renvario_queue_IMessageStackMonitorListener_, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
			else
				return global::Java.Lang.Object.GetObject<global::Com.Renvario.Queue.MessageStackMonitor> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_setMonitorListener_Lcom_renvario_queue_IMessageStackMonitorListener_, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_syncMessagesWithInternalDatabaseOnStartup_Ljava_util_List_;
		static IntPtr id_syncMessagesWithInternalDatabaseOnStartup_Ljava_util_List_;

		static Delegate GetSyncMessagesWithInternalDatabaseOnStartup_Ljava_util_List_Handler ()
		{
			if (cb_syncMessagesWithInternalDatabaseOnStartup_Ljava_util_List_ == null)
				cb_syncMessagesWithInternalDatabaseOnStartup_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SyncMessagesWithInternalDatabaseOnStartup_Ljava_util_List_);
			return cb_syncMessagesWithInternalDatabaseOnStartup_Ljava_util_List_;
		}

		static void n_SyncMessagesWithInternalDatabaseOnStartup_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Renvario.Queue.MessageStackMonitor __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.Queue.MessageStackMonitor> (native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the caller's java.util.List as an IList without taking ownership of the
			// reference.
			global::System.Collections.Generic.IList<global::Com.Renvario.Queue.Message> p0 = global::Android.Runtime.JavaList<global::Com.Renvario.Queue.Message>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SyncMessagesWithInternalDatabaseOnStartup (p0);
		}

		[global::Android.Runtime.Register ("syncMessagesWithInternalDatabaseOnStartup", "(Ljava/util/List;)V", "GetSyncMessagesWithInternalDatabaseOnStartup_Ljava_util_List_Handler")]
		public unsafe virtual void SyncMessagesWithInternalDatabaseOnStartup (global::System.Collections.Generic.IList<global::Com.Renvario.Queue.Message> p0)
		{
			if (id_syncMessagesWithInternalDatabaseOnStartup_Ljava_util_List_ == IntPtr.Zero)
				id_syncMessagesWithInternalDatabaseOnStartup_Ljava_util_List_ = JNIEnv.GetMethodID (class_ref, "syncMessagesWithInternalDatabaseOnStartup", "(Ljava/util/List;)V");
			IntPtr native_p0 = global::Android.Runtime.JavaList<global::Com.Renvario.Queue.Message>.ToLocalJniHandle (p0);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_syncMessagesWithInternalDatabaseOnStartup_Ljava_util_List_, new JValue (native_p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_syncMessagesWithInternalDatabaseOnStartup_Ljava_util_List_, new JValue (native_p0));
			JNIEnv.DeleteLocalRef (native_p0);
		}

		static Delegate cb_update_Ljava_util_Observable_Ljava_lang_Object_;
		static IntPtr id_update_Ljava_util_Observable_Ljava_lang_Object_;

		/// <summary>
		/// The Java-to-managed signature has four pointers here: the environment, the receiver, and
		/// the two update arguments.
		/// </summary>
		static Delegate GetUpdate_Ljava_util_Observable_Ljava_lang_Object_Handler ()
		{
			if (cb_update_Ljava_util_Observable_Ljava_lang_Object_ == null)
				cb_update_Ljava_util_Observable_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_Update_Ljava_util_Observable_Ljava_lang_Object_);
			return cb_update_Ljava_util_Observable_Ljava_lang_Object_;
		}

		/// <summary>
		/// Wraps the Observable and its argument object, both borrowed from the Java caller, then
		/// passes them to the virtual Update.
		/// </summary>
		static void n_Update_Ljava_util_Observable_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Renvario.Queue.MessageStackMonitor __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.Queue.MessageStackMonitor> (native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Util.Observable p0 = global::Java.Lang.Object.GetObject<global::Java.Util.Observable> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Object p1 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.Update (p0, p1);
		}

		/// <summary>
		/// Implements java.util.Observer.update. p0 is the Observable that sent the notification
		/// and p1 is the argument it passed along. It follows the same dispatch rule as the other
		/// wrappers.
		/// </summary>
		[global::Android.Runtime.Register ("update", "(Ljava/util/Observable;Ljava/lang/Object;)V", "GetUpdate_Ljava_util_Observable_Ljava_lang_Object_Handler")]
		public unsafe virtual void Update (global::Java.Util.Observable p0, global::Java.Lang.Object p1)
		{
			if (id_update_Ljava_util_Observable_Ljava_lang_Object_ == IntPtr.Zero)
				id_update_Ljava_util_Observable_Ljava_lang_Object_ = JNIEnv.GetMethodID (class_ref, "update", "(Ljava/util/Observable;Ljava/lang/Object;)V");
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_update_Ljava_util_Observable_Ljava_lang_Object_, new JValue (p0), new JValue (p1));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_update_Ljava_util_Observable_Ljava_lang_Object_, new JValue (p0), new JValue (p1));
		}

	}
}
