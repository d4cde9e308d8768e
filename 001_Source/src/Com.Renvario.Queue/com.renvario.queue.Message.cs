/*
 * Binding for the Java class Message, whose public constructor builds the Java object from a
 * string. The string becomes a JNI string, is passed to the Java constructor with signature
 * (Ljava/lang/String;)V, and its local reference is deleted afterwards on both creation paths.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Com.Renvario.Queue {
	[global::Android.Runtime.Register ("com/renvario/queue/Message", DoNotGenerateAcw=true)]
	public class Message : global::Java.Lang.Object {
		internal static new IntPtr java_class_handle;

		internal static new IntPtr class_ref {
			get {
				return global::Android.Runtime.JNIEnv.FindClass ("com/renvario/queue/Message", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (Message); }
		}

		protected Message (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : 
				base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Method ID of the Java constructor, shared by all instances once it has been looked up.
		/// </summary>
		static IntPtr id_ctor_Ljava_lang_String_;
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;)V", "")]
		public unsafe Message (string p0) : 
				base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means the Java object exists for this wrapper, so
			// nothing is created a second time.
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			// A managed subclass needs an instance of its own Java peer type, so creation goes by
			// the runtime type instead of Message's constructor ID.
			if (GetType () != typeof (Message)) {
				SetHandle (global::Android.Runtime.JNIEnv.CreateInstance (GetType (), "(Ljava/lang/String;)V", new global::Android.Runtime.JValue (native_p0)), global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				return;
			}

			// The constructor ID is looked up only on first use and then reused.
			if (id_ctor_Ljava_lang_String_ == IntPtr.Zero)
				id_ctor_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;)V");
			// TransferLocalRef hands the new object's local reference to this wrapper; the
			// string's reference is still owned here and freed on the next line.
			SetHandle (global::Android.Runtime.JNIEnv.NewObject (class_ref, id_ctor_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
		}
	}
}
