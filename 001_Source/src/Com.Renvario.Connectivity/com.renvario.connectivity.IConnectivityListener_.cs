/*
 * Declares the managed view of the Java ConnectivityListener interface and registers
 * IConnectivityListenerInvoker to wrap Java objects that implement it.
 */
using Android.Runtime;

namespace Com.Renvario.Connectivity {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.renvario.connectivity']/interface[@name='ConnectivityListener']"
	[global::Android.Runtime.Register ("com/renvario/connectivity/ConnectivityListener", "", "Com.Renvario.Connectivity.IConnectivityListenerInvoker")]
	public interface IConnectivityListener : global::Android.Runtime.IJavaObject {

		/// <summary>
		/// Bound to Java onConnectivityChanged, which takes a ConnectivityTracker and a boolean and
		/// returns void.
		/// </summary>
		[global::Android.Runtime.Register ("onConnectivityChanged", "(Lcom/renvario/connectivity/ConnectivityTracker;Z)V", "GetOnConnectivityChanged_Lcom_renvario_connectivity_ConnectivityTracker_ZHandler:Com.Renvario.Connectivity.IConnectivityListenerInvoker, ZalteTro")]
		void OnConnectivityChanged (global::Com.Renvario.Connectivity.ConnectivityTracker p0, bool p1);

	}
}
