/*
 * Binds the Java class com.renvario.util.ListUtil, exposing its constructor and the static
 * listToString. listToString turns a list of Java Integers into a managed string through JNI. The
 * class reference is found on first access and cached, and each method ID is resolved on first
 * use.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Com.Renvario.Util {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.renvario.util']/class[@name='ListUtil']"
	[global::Android.Runtime.Register ("com/renvario/util/ListUtil", DoNotGenerateAcw=true)]
	public class ListUtil : global::Java.Lang.Object {

		internal static IntPtr java_class_handle;
		/// <summary>
		/// Passing the field by ref makes FindClass look the class up on first access and reuse the
		/// cached handle afterwards.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/renvario/util/ListUtil", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (ListUtil); }
		}

		/// <summary>
		/// Wraps an existing Java reference instead of creating a new Java object.
		/// </summary>
		protected ListUtil (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_ctor;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.renvario.util']/class[@name='ListUtil']/constructor[@name='ListUtil' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public ListUtil () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means a Java object exists for this instance, so no new
			// one is created.
			if (Handle != IntPtr.Zero)
				return;

			// For a managed subclass, the Java object is created from the subclass's own
			// registered Java type rather than plain ListUtil.
			if (GetType () != typeof (ListUtil)) {
				SetHandle (
						JNIEnv.CreateInstance (GetType (), "()V", new JValue [0]),
						JniHandleOwnership.TransferLocalRef);
				return;
			}

			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			SetHandle (
					JNIEnv.NewObject (class_ref, id_ctor),
					JniHandleOwnership.TransferLocalRef);
		}

		static IntPtr id_listToString_Ljava_util_List_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.renvario.util']/class[@name='ListUtil']/method[@name='listToString' and count(parameter)=1 and parameter[1][@type='java.util.List']]"
		[global::Android.Runtime.Register ("listToString", "(Ljava/util/List;)Ljava/lang/String;", "")]
		public static string ListToString (System.Collections.Generic.IList<Java.Lang.Integer> p0)
		{
			if (id_listToString_Ljava_util_List_ == IntPtr.Zero)
				id_listToString_Ljava_util_List_ = JNIEnv.GetStaticMethodID (class_ref, "listToString", "(Ljava/util/List;)Ljava/lang/String;");
			// Converts the managed list to a local Java list reference, which is deleted after the
			// call. The returned string reference is taken over and read by GetString.
			IntPtr __jsetobjp_p0 = JavaList<Java.Lang.Integer>.ToLocalJniHandle (p0);
			JValue[] __args = new JValue [1];
			__args [0] = new JValue (__jsetobjp_p0);
			string __ret = JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_listToString_Ljava_util_List_, __args), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (__jsetobjp_p0);
			return __ret;
		}

	}
}
