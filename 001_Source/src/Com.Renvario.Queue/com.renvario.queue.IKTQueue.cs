/*
 * Declares the managed view of the Java IKTQueue interface: clear, adding a Message, reading the
 * size, start and stop. Each member is bound by its Java name and JNI signature.
 */
using System.Collections.Generic;
using Android.Runtime;

namespace Com.Renvario.Queue {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.renvario.queue']/interface[@name='IKTQueue']"
	[global::Android.Runtime.Register ("com/renvario/queue/IKTQueue", "", "Com.Renvario.Queue.IKTQueueInvoker")]
	public interface IKTQueue : global::Android.Runtime.IJavaObject {

		[global::Android.Runtime.Register ("clear", "()V", "GetClearHandler:Com.Renvario.Queue.IKTQueueInvoker, ZalteTro")]
		void Clear ();

		/// <summary>
		/// Takes a single com.renvario.queue.Message and returns void, so the caller gets no result
		/// from this call.
		/// </summary>
		[global::Android.Runtime.Register ("enqueue", "(Lcom/renvario/queue/Message;)V", "GetEnqueue_Lcom_renvario_queue_Message_Handler:Com.Renvario.Queue.IKTQueueInvoker, ZalteTro")]
		void Enqueue (global::Com.Renvario.Queue.Message p0);

		/// <summary>
		/// Returns a Java int, which maps directly to a C# int.
		/// </summary>
		[global::Android.Runtime.Register ("queueSize", "()I", "GetQueueSizeHandler:Com.Renvario.Queue.IKTQueueInvoker, ZalteTro")]
		int QueueSize ();

		[global::Android.Runtime.Register ("start", "()V", "GetStartHandler:Com.Renvario.Queue.IKTQueueInvoker, ZalteTro")]
		void Start ();

		[global::Android.Runtime.Register ("stop", "()V", "GetStopHandler:Com.Renvario.Queue.IKTQueueInvoker, ZalteTro")]
		void Stop ();

	}
}
