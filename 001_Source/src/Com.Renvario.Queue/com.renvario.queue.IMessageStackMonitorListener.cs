/*
 * Declares the managed view of the Java IMessageStackMonitorListener interface. It has three
 * callbacks, each receiving the MessageStackMonitor and a Message and returning void, and each
 * bound through a handler getter on IMessageStackMonitorListenerInvoker.
 */
using System.Collections.Generic;
using Android.Runtime;

namespace Com.Renvario.Queue {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.renvario.queue']/interface[@name='IMessageStackMonitorListener']"
	[global::Android.Runtime.Register ("com/renvario/queue/IMessageStackMonitorListener", "", "Com.Renvario.Queue.IMessageStackMonitorListenerInvoker")]
	public interface IMessageStackMonitorListener : global::Android.Runtime.IJavaObject {

		/// <summary>
		/// Bound to Java onMessageAdded; the JNI signature lists the monitor first and the message
		/// second.
		/// </summary>
		[global::Android.Runtime.Register ("onMessageAdded", "(Lcom/renvario/queue/MessageStackMonitor;Lcom/renvario/queue/Message;)V", "GetOnMessageAdded_Lcom_renvario_queue_MessageStackMonitor_Lcom_renvario_queue_Message_Handler:Com.Renvario.Queue.IMessageStackMonitorListenerInvoker, ZalteTro")]
		void OnMessageAdded (global::Com.Renvario.Queue.MessageStackMonitor p0, global::Com.Renvario.Queue.Message p1);

		/// <summary>
		/// Bound to onMessageRemoved, with the same argument order and void return as
		/// OnMessageAdded.
		/// </summary>
		[global::Android.Runtime.Register ("onMessageRemoved", "(Lcom/renvario/queue/MessageStackMonitor;Lcom/renvario/queue/Message;)V", "GetOnMessageRemoved_Lcom_renvario_queue_MessageStackMonitor_Lcom_renvario_queue_Message_Handler:Com.Renvario.Queue.IMessageStackMonitorListenerInvoker, ZalteTro")]
		void OnMessageRemoved (global::Com.Renvario.Queue.MessageStackMonitor p0, global::Com.Renvario.Queue.Message p1);

		/// <summary>
		/// Bound to onMessageStatusChanged; it receives the message itself and no separate status
		/// value.
		/// </summary>
		[global::Android.Runtime.Register ("onMessageStatusChanged", "(Lcom/renvario/queue/MessageStackMonitor;Lcom/renvario/queue/Message;)V", "GetOnMessageStatusChanged_Lcom_renvario_queue_MessageStackMonitor_Lcom_renvario_queue_Message_Handler:Com.Renvario.Queue.IMessageStackMonitorListenerInvoker, ZalteTro")]
		void OnMessageStatusChanged (global::Com.Renvario.Queue.MessageStackMonitor p0, global::Com.Renvario.Queue.Message p1);

	}
}
