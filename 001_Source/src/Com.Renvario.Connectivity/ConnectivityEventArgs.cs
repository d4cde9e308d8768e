/*
 * Carries the two arguments of a connectivity callback, the ConnectivityTracker and the boolean,
 * as read-only values set by the constructor.
 */
using System;

namespace Com.Renvario.Connectivity {
	public class ConnectivityEventArgs : EventArgs {
		private Com.Renvario.Connectivity.ConnectivityTracker p0;
		private bool p1;

		public ConnectivityEventArgs (Com.Renvario.Connectivity.ConnectivityTracker p0, bool p1)
		{
			this.p0 = p0;
			this.p1 = p1;
		}

		public Com.Renvario.Connectivity.ConnectivityTracker P0 {
			get { return p0; }
		}

		public bool P1 {
			get { return p1; }
		}
	}
}
