/*
 * Read-only carrier for one reachability callback: the constructor stores an ISession and a bool,
 * which P0 and P1 return unchanged.
 */
using System;
using Android.Runtime;

namespace Com.Renvario.Session {
	public class SessionQueueDidReachabilityChangedEventArgs : global::System.EventArgs {
		
		private ISession p0;
		private bool p1;
		public SessionQueueDidReachabilityChangedEventArgs (ISession p0, bool p1)
		{
		this.p0 = p0;
		this.p1 = p1;
		}
		
		public ISession P0 {
			get { return p0; }
		}
		
		public bool P1 {
			get { return p1; }
		}
	}
}
