/*
 * Declares the managed view of the Java RenvarioQueue interface, whose calls IRenvarioQueueInvoker
 * forwards through JNI.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Com.Renvario.Queue {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.renvario.queue']/interface[@name='RenvarioQueue']"
	[global::Android.Runtime.Register ("com/renvario/queue/RenvarioQueue", "", "Com.Renvario.Queue.IRenvarioQueueInvoker")]
	public interface IRenvarioQueue : global::Android.Runtime.IJavaObject {

		/// <summary>
		/// Returns a Message object; dequeue and peek share the signature
		/// ()Lcom/renvario/queue/Message;.
		/// </summary>
		[global::Android.Runtime.Register ("dequeue", "()Lcom/renvario/queue/Message;", "GetDequeueHandler:Com.Renvario.Queue.IRenvarioQueueInvoker, ZalteTro")]
		global::Com.Renvario.Queue.Message Dequeue ();

		/// <summary>
		/// The two enqueue overloads share one Java name and differ only in JNI signature. This one
		/// takes a String and the next takes a java.util.Collection; both return a Java boolean.
		/// </summary>
		[global::Android.Runtime.Register ("enqueue", "(Ljava/lang/String;)Z", "GetEnqueue_Ljava_lang_String_Handler:Com.Renvario.Queue.IRenvarioQueueInvoker, ZalteTro")]
		bool Enqueue (string p0);

		[global::Android.Runtime.Register ("enqueue", "(Ljava/util/Collection;)Z", "GetEnqueue_Ljava_util_Collection_Handler:Com.Renvario.Queue.IRenvarioQueueInvoker, ZalteTro")]
		bool Enqueue (System.Collections.Generic.ICollection<string> p0);

		[global::Android.Runtime.Register ("peek", "()Lcom/renvario/queue/Message;", "GetPeekHandler:Com.Renvario.Queue.IRenvarioQueueInvoker, ZalteTro")]
		global::Com.Renvario.Queue.Message Peek ();

	}
}
