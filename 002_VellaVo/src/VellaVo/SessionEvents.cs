namespace VellaVo
{
	// Passes the outcome of the Facebook login dialog (LoginDialogListener) on to whoever waits for it.
	static class SessionEvents
	{
		public delegate void AuthSucceedEvent();
		public delegate void AuthFailEvent( string strError );
		
		public static event AuthSucceedEvent	AuthSucceed;
		public static event AuthFailEvent		AuthFail;
		
		public static void OnLoginSuccess()
		{
			// Without a subscriber the outcome is dropped; nothing is kept for a handler that
			// subscribes later.
			if( AuthSucceed != null )
			{
				AuthSucceed();
			}
		}
		
		public static void OnLoginError( string strError )
		{
			if( AuthFail != null )
			{
				AuthFail( strError );
			}
		}
	}
}
