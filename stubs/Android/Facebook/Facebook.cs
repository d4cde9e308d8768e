// Stands in for the Facebook Android SDK (Com.Facebook.Android) as a plain sign-in stand-in: there is no Facebook
// here, so a login ends as cancelled (the dialog listener's OnCancel, on the UI thread) and no session ever opens;
// Graph requests without a session fail with a FacebookError.
using Android.App;
using Android.Content;
using Android.OS;

namespace Com.Facebook.Android
{
	public class FacebookError : Java.Lang.Throwable
	{
		public FacebookError(string message)
			: base(message)
		{
		}
	}

	public class DialogError : Java.Lang.Throwable
	{
		public DialogError(string message)
			: base(message)
		{
		}
	}

	public class Facebook : Java.Lang.Object
	{
		public interface IDialogListener : global::Android.Runtime.IJavaObject
		{
			void OnComplete(Bundle values);
			void OnFacebookError(FacebookError e);
			void OnError(DialogError e);
			void OnCancel();
		}

		public Facebook(string appId)
		{
			AppId = appId;
		}

		public string AppId { get; }

		public string AccessToken { get; private set; }

		public bool IsSessionValid => AccessToken != null;

		public void Authorize(Activity activity, string[] permissions, IDialogListener listener)
		{
			Authorize(activity, permissions, 32665, listener);
		}

		public void Authorize(Activity activity, string[] permissions, int activityCode, IDialogListener listener)
		{
			activity.RunOnUiThread(() => listener.OnCancel());
		}

		/// <summary>
		/// Empty, where the SDK finishes a login from the returned activity result.
		/// </summary>
		public void AuthorizeCallback(int requestCode, int resultCode, Intent data)
		{
		}

		public string Logout(Context context)
		{
			AccessToken = null;
			return "true";
		}
	}

	public class AsyncFacebookRunner : Java.Lang.Object
	{
		public interface IRequestListener : global::Android.Runtime.IJavaObject
		{
			void OnComplete(string response, Java.Lang.Object state);
			void OnIOException(Java.IO.IOException e, Java.Lang.Object state);
			void OnFileNotFoundException(Java.IO.FileNotFoundException e, Java.Lang.Object state);
			void OnMalformedURLException(Java.Net.MalformedURLException e, Java.Lang.Object state);
			void OnFacebookError(FacebookError e, Java.Lang.Object state);
		}

		readonly Facebook m_facebook;

		public AsyncFacebookRunner(Facebook facebook)
		{
			m_facebook = facebook;
		}

		public void Request(string graphPath, IRequestListener listener)
		{
			Request(graphPath, listener, null);
		}

		public void Request(string graphPath, IRequestListener listener, Java.Lang.Object state)
		{
			// Calls the listener at once on the calling thread, where the SDK's runner calls it
			// from a background thread it starts.
			listener.OnFacebookError(new FacebookError("An active access token must be used to query information about the current user."), state);
		}
	}
}
