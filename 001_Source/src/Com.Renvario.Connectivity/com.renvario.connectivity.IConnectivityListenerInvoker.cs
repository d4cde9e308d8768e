/*
 * Wraps a Java object that implements com.renvario.connectivity.ConnectivityListener so managed
 * code can call it through IConnectivityListener. Construction checks the handle against the
 * interface class and then holds the object's runtime class as a global reference.
 * OnConnectivityChanged resolves its method ID on that class once and calls it through JNI. The
 * static n_ method works in the other direction: it turns a Java call into a call on the managed
 * implementation found for the Java instance.
 */
using System;
using Android.Runtime;

namespace Com.Renvario.Connectivity {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.renvario.connectivity']/interface[@name='ConnectivityListener']"
	[global::Android.Runtime.Register ("com/renvario/connectivity/ConnectivityListener", DoNotGenerateAcw=true)]
	internal class IConnectivityListenerInvoker : global::Java.Lang.Object, global::Com.Renvario.Connectivity.IConnectivityListener {
		IntPtr class_ref;

		public static global::Com.Renvario.Connectivity.IConnectivityListener GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Renvario.Connectivity.IConnectivityListener> (handle, transfer);
		}

		/// <summary>
		/// Runs before the base constructor, so a handle whose object does not implement the Java
		/// interface is rejected with InvalidCastException and never wrapped.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.renvario.connectivity.ConnectivityListener"));
			return handle;
		}

		/// <summary>
		/// Zeroing class_ref after deleting it makes a second Dispose skip the delete.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IConnectivityListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass yields a local reference that dies with the current JNI frame, so it
			// is promoted to a global reference and the local copy is freed.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		protected override IntPtr ThresholdClass {
			get { return this.class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (IConnectivityListenerInvoker); }
		}

		static Delegate cb_onConnectivityChanged_Lcom_renvario_connectivity_ConnectivityTracker_Z;
#pragma warning disable 0169
		/// <summary>
		/// Builds the JNI-callable delegate on first request and caches it; the Register attribute
		/// on the interface method names this getter.
		/// </summary>
		static Delegate GetOnConnectivityChanged_Lcom_renvario_connectivity_ConnectivityTracker_ZHandler ()
		{
			if (cb_onConnectivityChanged_Lcom_renvario_connectivity_ConnectivityTracker_Z == null)
				cb_onConnectivityChanged_Lcom_renvario_connectivity_ConnectivityTracker_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, bool>) n_OnConnectivityChanged_Lcom_renvario_connectivity_ConnectivityTracker_Z);
			return cb_onConnectivityChanged_Lcom_renvario_connectivity_ConnectivityTracker_Z;
		}

		static void n_OnConnectivityChanged_Lcom_renvario_connectivity_ConnectivityTracker_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
		{
			global::Com.Renvario.Connectivity.IConnectivityListener __this = global::Java.Lang.Object.GetObject<global::Com.Renvario.Connectivity.IConnectivityListener> (native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Renvario.Connectivity.ConnectivityTracker p0 = global::Java.Lang.Object.GetObject<global::Com.Renvario.Connectivity.ConnectivityTracker> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnConnectivityChanged (p0, p1);
		}
#pragma warning restore 0169

		IntPtr id_onConnectivityChanged_Lcom_renvario_connectivity_ConnectivityTracker_Z;
		public void OnConnectivityChanged (global::Com.Renvario.Connectivity.ConnectivityTracker p0, bool p1)
		{
			// The method ID is resolved on the first call and reused; it relies on class_ref being
			// held.
			if (id_onConnectivityChanged_Lcom_renvario_connectivity_ConnectivityTracker_Z == IntPtr.Zero)
				id_onConnectivityChanged_Lcom_renvario_connectivity_ConnectivityTracker_Z = JNIEnv.GetMethodID (class_ref, "onConnectivityChanged", "(Lcom/renvario/connectivity/ConnectivityTracker;Z)V");
			JValue[] __args = new JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			JNIEnv.CallVoidMethod (Handle, id_onConnectivityChanged_Lcom_renvario_connectivity_ConnectivityTracker_Z, __args);
		}

		/// <summary>
		/// Resolved once at type initialization and used by Validate; this class does not release
		/// it.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass ("com/renvario/connectivity/ConnectivityListener");
	}

}
