/*
 * Read-only carrier for one status-change callback: the constructor stores the ISession and the
 * Message, which P0 and P1 return unchanged without copying or checking for null.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Com.Renvario.Session {
	public class SessionQueueMessageStatusChangedEventArgs : global::System.EventArgs {
		
		private ISession p0;
		private Com.Renvario.Queue.Message p1;
		public SessionQueueMessageStatusChangedEventArgs (ISession p0, Com.Renvario.Queue.Message p1)
		{
		this.p0 = p0;
		this.p1 = p1;
		}
		
		public ISession P0 {
			get { return p0; }
		}
		
		public Com.Renvario.Queue.Message P1 {
			get { return p1; }
		}
	}
}
