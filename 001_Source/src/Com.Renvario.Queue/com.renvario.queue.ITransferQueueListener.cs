/*
 * Declares the managed view of the Java ITransferQueueListener interface: eight void callbacks,
 * most of which receive an IKTQueue as their first argument. Each callback is bound by its Java
 * name and JNI signature to a handler getter on ITransferQueueListenerInvoker.
 */
using System.Collections.Generic;
using Android.Runtime;

namespace Com.Renvario.Queue {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.renvario.queue']/interface[@name='ITransferQueueListener']"
	[global::Android.Runtime.Register ("com/renvario/queue/ITransferQueueListener", "", "Com.Renvario.Queue.ITransferQueueListenerInvoker")]
	public interface ITransferQueueListener : global::Android.Runtime.IJavaObject {

		/// <summary>
		/// Bound to queueDidAddMessage; it passes the queue and the Message object, in that order.
		/// </summary>
		[global::Android.Runtime.Register ("queueDidAddMessage", "(Lcom/renvario/queue/IKTQueue;Lcom/renvario/queue/Message;)V", "GetQueueDidAddMessage_Lcom_renvario_queue_IKTQueue_Lcom_renvario_queue_Message_Handler:Com.Renvario.Queue.ITransferQueueListenerInvoker, ZalteTro")]
		void QueueDidAddMessage (global::Com.Renvario.Queue.IKTQueue p0, global::Com.Renvario.Queue.Message p1);

		/// <summary>
		/// Bound to queueDidFinishedProcessing; only the queue is passed.
		/// </summary>
		[global::Android.Runtime.Register ("queueDidFinishedProcessing", "(Lcom/renvario/queue/IKTQueue;)V", "GetQueueDidFinishedProcessing_Lcom_renvario_queue_IKTQueue_Handler:Com.Renvario.Queue.ITransferQueueListenerInvoker, ZalteTro")]
		void QueueDidFinishedProcessing (global::Com.Renvario.Queue.IKTQueue p0);

		/// <summary>
		/// The only callback without a queue argument; it carries just a Java boolean.
		/// </summary>
		[global::Android.Runtime.Register ("queueDidReachabilityChanged", "(Z)V", "GetQueueDidReachabilityChanged_ZHandler:Com.Renvario.Queue.ITransferQueueListenerInvoker, ZalteTro")]
		void QueueDidReachabilityChanged (bool p0);

		/// <summary>
		/// The second argument is a boxed java.lang.Long, so it arrives as a Java.Lang.Long object
		/// reference rather than a C# long. No Message is passed, unlike QueueDidAddMessage.
		/// </summary>
		[global::Android.Runtime.Register ("queueDidRemoveMessage", "(Lcom/renvario/queue/IKTQueue;Ljava/lang/Long;)V", "GetQueueDidRemoveMessage_Lcom_renvario_queue_IKTQueue_Ljava_lang_Long_Handler:Com.Renvario.Queue.ITransferQueueListenerInvoker, ZalteTro")]
		void QueueDidRemoveMessage (global::Com.Renvario.Queue.IKTQueue p0, global::Java.Lang.Long p1);

		/// <summary>
		/// Takes only the queue, like QueueDidStart and QueueDidStop.
		/// </summary>
		[global::Android.Runtime.Register ("queueDidResume", "(Lcom/renvario/queue/IKTQueue;)V", "GetQueueDidResume_Lcom_renvario_queue_IKTQueue_Handler:Com.Renvario.Queue.ITransferQueueListenerInvoker, ZalteTro")]
		void QueueDidResume (global::Com.Renvario.Queue.IKTQueue p0);

		[global::Android.Runtime.Register ("queueDidStart", "(Lcom/renvario/queue/IKTQueue;)V", "GetQueueDidStart_Lcom_renvario_queue_IKTQueue_Handler:Com.Renvario.Queue.ITransferQueueListenerInvoker, ZalteTro")]
		void QueueDidStart (global::Com.Renvario.Queue.IKTQueue p0);

		[global::Android.Runtime.Register ("queueDidStop", "(Lcom/renvario/queue/IKTQueue;)V", "GetQueueDidStop_Lcom_renvario_queue_IKTQueue_Handler:Com.Renvario.Queue.ITransferQueueListenerInvoker, ZalteTro")]
		void QueueDidStop (global::Com.Renvario.Queue.IKTQueue p0);

		/// <summary>
		/// Uses the same queue and java.lang.Long pair as QueueDidRemoveMessage.
		/// </summary>
		[global::Android.Runtime.Register ("queueDidTransferElementFailed", "(Lcom/renvario/queue/IKTQueue;Ljava/lang/Long;)V", "GetQueueDidTransferElementFailed_Lcom_renvario_queue_IKTQueue_Ljava_lang_Long_Handler:Com.Renvario.Queue.ITransferQueueListenerInvoker, ZalteTro")]
		void QueueDidTransferElementFailed (global::Com.Renvario.Queue.IKTQueue p0, global::Java.Lang.Long p1);

	}
}
