/*
 * Bridges Java listener callbacks to .NET event handlers. The constructor creates a Java-side peer
 * of this object, so Java code can hold it as an ISessionListener. Each interface method reads one
 * public delegate field. If that field is set, the method wraps its two arguments in the matching
 * EventArgs type and calls the delegate with the stored sender. __IsEmpty reports whether all
 * seven handler fields are null, which lets a caller tell when no subscriber is left on this
 * listener.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Com.Renvario.Session {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.renvario.session']/interface[@name='ISessionListener']"
	[global::Android.Runtime.Register ("mono/com/renvario/session/ISessionListenerImplementor")]
	

	internal sealed class ISessionListenerImplementor : global::Java.Lang.Object, global::Com.Renvario.Session.ISessionListener {
		/// <summary>
		/// Object given to every handler as its sender argument; it is set once in the constructor
		/// and never reassigned.
		/// </summary>
		object sender;

		/// <summary>
		/// Creates the Java instance through its no-argument constructor, given as the "()V"
		/// signature with an empty argument array. TransferLocalRef hands the returned local
		/// reference to this wrapper, which then owns it.
		/// </summary>
		public ISessionListenerImplementor (object sender) : base (global::Android.Runtime.JNIEnv.CreateInstance ("mono/com/renvario/session/ISessionListenerImplementor", "()V", new global::Android.Runtime.JValue [0]), global::Android.Runtime.JniHandleOwnership.TransferLocalRef)
		{
			this.sender = sender;
		}

		/// <summary>
		/// Plain public delegate field, not an event. Null means no subscriber, and callers combine
		/// or remove delegates on it directly.
		/// </summary>
		public EventHandler<global::Com.Renvario.Session.SessionQueueDidReachabilityChangedEventArgs> SessionQueueDidReachabilityChangedHandler;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.renvario.session']/interface[@name='ISessionListener']/method[@name='sessionQueueDidReachabilityChanged' and count(parameter)=2 and parameter[1][@type='com.renvario.session.ISession'] and parameter[2][@type='boolean']]"
		public void SessionQueueDidReachabilityChanged (global::Com.Renvario.Session.ISession p0, bool p1)
		{
			// Copying the field into a local before the null test means a handler cleared on
			// another thread between the test and the call cannot cause a NullReferenceException.
			EventHandler<global::Com.Renvario.Session.SessionQueueDidReachabilityChangedEventArgs> __h = SessionQueueDidReachabilityChangedHandler;
			if (__h != null)
				__h (sender, new global::Com.Renvario.Session.SessionQueueDidReachabilityChangedEventArgs (p0, p1));
		}

		/// <summary>
		/// Handler for the resume callback; it receives the session and the IKTQueue through
		/// SessionQueueDidResumeEventArgs.
		/// </summary>
		public EventHandler<global::Com.Renvario.Session.SessionQueueDidResumeEventArgs> SessionQueueDidResumeHandler;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.renvario.session']/interface[@name='ISessionListener']/method[@name='sessionQueueDidResume' and count(parameter)=2 and parameter[1][@type='com.renvario.session.ISession'] and parameter[2][@type='com.renvario.queue.IKTQueue']]"
		public void SessionQueueDidResume (global::Com.Renvario.Session.ISession p0, global::Com.Renvario.Queue.IKTQueue p1)
		{
			// Same local-copy pattern as the reachability callback; with no handler set, the Java
			// call is silently dropped.
			EventHandler<global::Com.Renvario.Session.SessionQueueDidResumeEventArgs> __h = SessionQueueDidResumeHandler;
			if (__h != null)
				__h (sender, new global::Com.Renvario.Session.SessionQueueDidResumeEventArgs (p0, p1));
		}

		/// <summary>
		/// Handler for the start callback; it receives the session and queue through
		/// SessionQueueDidStartEventArgs.
		/// </summary>
		public EventHandler<global::Com.Renvario.Session.SessionQueueDidStartEventArgs> SessionQueueDidStartHandler;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.renvario.session']/interface[@name='ISessionListener']/method[@name='sessionQueueDidStart' and count(parameter)=2 and parameter[1][@type='com.renvario.session.ISession'] and parameter[2][@type='com.renvario.queue.IKTQueue']]"
		public void SessionQueueDidStart (global::Com.Renvario.Session.ISession p0, global::Com.Renvario.Queue.IKTQueue p1)
		{
			EventHandler<global::Com.Renvario.Session.SessionQueueDidStartEventArgs> __h = SessionQueueDidStartHandler;
			if (__h != null)
				__h (sender, new global::Com.Renvario.Session.SessionQueueDidStartEventArgs (p0, p1));
		}

		/// <summary>
		/// Handler for the stop callback; it receives the session and queue through
		/// SessionQueueDidStopEventArgs.
		/// </summary>
		public EventHandler<global::Com.Renvario.Session.SessionQueueDidStopEventArgs> SessionQueueDidStopHandler;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.renvario.session']/interface[@name='ISessionListener']/method[@name='sessionQueueDidStop' and count(parameter)=2 and parameter[1][@type='com.renvario.session.ISession'] and parameter[2][@type='com.renvario.queue.IKTQueue']]"
		public void SessionQueueDidStop (global::Com.Renvario.Session.ISession p0, global::Com.Renvario.Queue.IKTQueue p1)
		{
			EventHandler<global::Com.Renvario.Session.SessionQueueDidStopEventArgs> __h = SessionQueueDidStopHandler;
			if (__h != null)
				__h (sender, new global::Com.Renvario.Session.SessionQueueDidStopEventArgs (p0, p1));
		}

		/// <summary>
		/// Handler for the message-added callback; it receives the session and the Message through
		/// SessionQueueMessageAddedEventArgs.
		/// </summary>
		public EventHandler<global::Com.Renvario.Session.SessionQueueMessageAddedEventArgs> SessionQueueMessageAddedHandler;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.renvario.session']/interface[@name='ISessionListener']/method[@name='sessionQueueMessageAdded' and count(parameter)=2 and parameter[1][@type='com.renvario.session.ISession'] and parameter[2][@type='com.renvario.queue.Message']]"
		public void SessionQueueMessageAdded (global::Com.Renvario.Session.ISession p0, global::Com.Renvario.Queue.Message p1)
		{
			EventHandler<global::Com.Renvario.Session.SessionQueueMessageAddedEventArgs> __h = SessionQueueMessageAddedHandler;
			if (__h != null)
				__h (sender, new global::Com.Renvario.Session.SessionQueueMessageAddedEventArgs (p0, p1));
		}

		/// <summary>
		/// Handler for the message-removed callback; it receives the session and Message through
		/// SessionQueueMessageRemovedEventArgs.
		/// </summary>
		public EventHandler<global::Com.Renvario.Session.SessionQueueMessageRemovedEventArgs> SessionQueueMessageRemovedHandler;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.renvario.session']/interface[@name='ISessionListener']/method[@name='sessionQueueMessageRemoved' and count(parameter)=2 and parameter[1][@type='com.renvario.session.ISession'] and parameter[2][@type='com.renvario.queue.Message']]"
		public void SessionQueueMessageRemoved (global::Com.Renvario.Session.ISession p0, global::Com.Renvario.Queue.Message p1)
		{
			EventHandler<global::Com.Renvario.Session.SessionQueueMessageRemovedEventArgs> __h = SessionQueueMessageRemovedHandler;
			if (__h != null)
				__h (sender, new global::Com.Renvario.Session.SessionQueueMessageRemovedEventArgs (p0, p1));
		}

		/// <summary>
		/// Handler for the status-change callback; it receives the session and Message through
		/// SessionQueueMessageStatusChangedEventArgs.
		/// </summary>
		public EventHandler<global::Com.Renvario.Session.SessionQueueMessageStatusChangedEventArgs> SessionQueueMessageStatusChangedHandler;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.renvario.session']/interface[@name='ISessionListener']/method[@name='sessionQueueMessageStatusChanged' and count(parameter)=2 and parameter[1][@type='com.renvario.session.ISession'] and parameter[2][@type='com.renvario.queue.Message']]"
		public void SessionQueueMessageStatusChanged (global::Com.Renvario.Session.ISession p0, global::Com.Renvario.Queue.Message p1)
		{
			EventHandler<global::Com.Renvario.Session.SessionQueueMessageStatusChangedEventArgs> __h = SessionQueueMessageStatusChangedHandler;
			if (__h != null)
				__h (sender, new global::Com.Renvario.Session.SessionQueueMessageStatusChangedEventArgs (p0, p1));
		}

		/// <summary>
		/// Returns true only when every one of the seven handler fields is null. If even one is
		/// set, for example only SessionQueueDidStopHandler, the result is false. The value
		/// argument must not be null, since its fields are read directly.
		/// </summary>
		internal static bool __IsEmpty (ISessionListenerImplementor value)
		{
			return value.SessionQueueDidReachabilityChangedHandler == null && value.SessionQueueDidResumeHandler == null && value.SessionQueueDidStartHandler == null && value.SessionQueueDidStopHandler == null && value.SessionQueueMessageAddedHandler == null && value.SessionQueueMessageRemovedHandler == null && value.SessionQueueMessageStatusChangedHandler == null;
		}

	}
}
