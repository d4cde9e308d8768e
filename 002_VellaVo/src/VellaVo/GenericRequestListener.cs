using System;
using System.IO;
 
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Java.IO;

// Facebook breaks Java convention here, need to expose additional methods for .NET to 
// compile--we can't autoboostrap by subclassing a Facebook class if certain methods are
// not present--hence we shim in some extra methods against the relavant classes in a JAR file with the
// same name as the original
using Com.Facebook.Android;
using Android.Util;
using Java.Net;

namespace VellaVo
{
	/// <summary>
	/// Every error callback only logs under the "Facebook" tag and prints the stack trace, ignoring
	/// the state. Subclasses implement only OnComplete, and errors never reach it.
	/// </summary>
	public abstract class BaseRequestListener : Java.Lang.Object, 
		AsyncFacebookRunner.IRequestListener
	{
		public abstract void OnComplete (string strResponse, Java.Lang.Object clState);

		public void OnFacebookError (Com.Facebook.Android.FacebookError clFacebookError, 
			Java.Lang.Object clState)
		{
			Log.Error("Facebook", clFacebookError.Message);
			clFacebookError.PrintStackTrace();
		}

		public void OnFileNotFoundException (Java.IO.FileNotFoundException clException, 
			Java.Lang.Object clState)
		{
			Log.Error("Facebook", clException.Message);
			clException.PrintStackTrace();
		}

		public void OnIOException (Java.IO.IOException clException, 
			Java.Lang.Object clState)
		{
			Log.Error("Facebook", clException.Message);
			clException.PrintStackTrace();
		}

		public void OnMalformedURLException (Java.Net.MalformedURLException clException, 
			Java.Lang.Object clState)
		{
			Log.Error("Facebook", clException.Message);
			clException.PrintStackTrace();
		}
	}

	public class GenericRequestListener : BaseRequestListener
	{
		public delegate void OnCompleteEvent(BaseRequestListener clSender, string response);
        public event OnCompleteEvent OnRequestCompleted;

		/// <summary>
		/// Raised only for a successful response. With no subscriber the response is dropped.
		/// </summary>
		public override void OnComplete (string response, Java.Lang.Object state)
		{
			if(OnRequestCompleted != null)
				OnRequestCompleted(this, response);
		}
	}
}
