using Android.Runtime;
using System.Collections.Generic;

namespace Com.Renvario.Session
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.renvario.session']/interface[@name='ISessionListener']"
	[Register ("com/renvario/session/ISessionListener", "", "Com.Renvario.Session.ISessionListenerInvoker")]
	public interface ISessionListener : IJavaObject {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.renvario.session']/interface[@name='ISessionListener']/method[@name='sessionQueueDidReachabilityChanged' and count(parameter)=2 and parameter[1][@type='com.renvario.session.ISession'] and parameter[2][@type='boolean']]"
		[Register ("sessionQueueDidReachabilityChanged", "(Lcom/renvario/session/ISession;Z)V", "GetSessionQueueDidReachabilityChanged_Lcom_renvario_session_ISession_ZHandler:Com.Renvario.Session.ISessionListenerInvoker, ZalteTro")]
		void SessionQueueDidReachabilityChanged (global::Com.Renvario.Session.ISession p0, bool p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.renvario.session']/interface[@name='ISessionListener']/method[@name='sessionQueueDidResume' and count(parameter)=2 and parameter[1][@type='com.renvario.session.ISession'] and parameter[2][@type='com.renvario.queue.IKTQueue']]"
		[Register ("sessionQueueDidResume", "(Lcom/renvario/session/ISession;Lcom/renvario/queue/IKTQueue;)V", "GetSessionQueueDidResume_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_Handler:Com.Renvario.Session.ISessionListenerInvoker, ZalteTro")]
		void SessionQueueDidResume (global::Com.Renvario.Session.ISession p0, global::Com.Renvario.Queue.IKTQueue p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.renvario.session']/interface[@name='ISessionListener']/method[@name='sessionQueueDidStart' and count(parameter)=2 and parameter[1][@type='com.renvario.session.ISession'] and parameter[2][@type='com.renvario.queue.IKTQueue']]"
		[Register ("sessionQueueDidStart", "(Lcom/renvario/session/ISession;Lcom/renvario/queue/IKTQueue;)V", "GetSessionQueueDidStart_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_Handler:Com.Renvario.Session.ISessionListenerInvoker, ZalteTro")]
		void SessionQueueDidStart (global::Com.Renvario.Session.ISession p0, global::Com.Renvario.Queue.IKTQueue p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.renvario.session']/interface[@name='ISessionListener']/method[@name='sessionQueueDidStop' and count(parameter)=2 and parameter[1][@type='com.renvario.session.ISession'] and parameter[2][@type='com.renvario.queue.IKTQueue']]"
		[Register ("sessionQueueDidStop", "(Lcom/renvario/session/ISession;Lcom/renvario/queue/IKTQueue;)V", "GetSessionQueueDidStop_Lcom_renvario_session_ISession_Lcom_renvario_queue_IKTQueue_Handler:Com.Renvario.Session.ISessionListenerInvoker, ZalteTro")]
		void SessionQueueDidStop (global::Com.Renvario.Session.ISession p0, global::Com.Renvario.Queue.IKTQueue p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.renvario.session']/interface[@name='ISessionListener']/method[@name='sessionQueueMessageAdded' and count(parameter)=2 and parameter[1][@type='com.renvario.session.ISession'] and parameter[2][@type='com.renvario.queue.Message']]"
		[Register ("sessionQueueMessageAdded", "(Lcom/renvario/session/ISession;Lcom/renvario/queue/Message;)V", "GetSessionQueueMessageAdded_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_Handler:Com.Renvario.Session.ISessionListenerInvoker, ZalteTro")]
		void SessionQueueMessageAdded (global::Com.Renvario.Session.ISession p0, global::Com.Renvario.Queue.Message p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.renvario.session']/interface[@name='ISessionListener']/method[@name='sessionQueueMessageRemoved' and count(parameter)=2 and parameter[1][@type='com.renvario.session.ISession'] and parameter[2][@type='com.renvario.queue.Message']]"
		[Register ("sessionQueueMessageRemoved", "(Lcom/renvario/session/ISession;Lcom/renvario/queue/Message;)V", "GetSessionQueueMessageRemoved_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_Handler:Com.Renvario.Session.ISessionListenerInvoker, ZalteTro")]
		void SessionQueueMessageRemoved (global::Com.Renvario.Session.ISession p0, global::Com.Renvario.Queue.Message p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.renvario.session']/interface[@name='ISessionListener']/method[@name='sessionQueueMessageStatusChanged' and count(parameter)=2 and parameter[1][@type='com.renvario.session.ISession'] and parameter[2][@type='com.renvario.queue.Message']]"
		[Register ("sessionQueueMessageStatusChanged", "(Lcom/renvario/session/ISession;Lcom/renvario/queue/Message;)V", "GetSessionQueueMessageStatusChanged_Lcom_renvario_session_ISession_Lcom_renvario_queue_Message_Handler:Com.Renvario.Session.ISessionListenerInvoker, ZalteTro")]
		void SessionQueueMessageStatusChanged (global::Com.Renvario.Session.ISession p0, global::Com.Renvario.Queue.Message p1);

	}
}
