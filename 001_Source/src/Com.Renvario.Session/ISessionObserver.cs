using Android.Runtime;

namespace Com.Renvario.Session
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.renvario.session']/interface[@name='ISessionObserver']"
	[Register ("com/renvario/session/ISessionObserver", "", "Com.Renvario.Session.ISessionObserverInvoker")]
	public interface ISessionObserver : IJavaObject {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.renvario.session']/interface[@name='ISessionObserver']/method[@name='onSessionDestroy' and count(parameter)=1 and parameter[1][@type='com.renvario.session.ISession']]"
		[Register ("onSessionDestroy", "(Lcom/renvario/session/ISession;)V", "GetOnSessionDestroy_Lcom_renvario_session_ISession_Handler:Com.Renvario.Session.ISessionObserverInvoker, ZalteTro")]
		void OnSessionDestroy (global::Com.Renvario.Session.ISession p0);

	}
}
