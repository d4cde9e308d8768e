// Stands in for Android's android.content.Intent (action, data URI, extras) and the intent senders behind a PendingIntent.
using System;
using Android.OS;

namespace Android.Content
{
	public class Intent : Java.Lang.Object
	{
		public const string ActionView = "android.intent.action.VIEW";

		Bundle m_extras;

		public Intent()
		{
		}

		public Intent(string action)
		{
			Action = action;
		}

		public Intent(string action, Android.Net.Uri uri)
		{
			Action = action;
			Data = uri;
		}

		public string Action { get; set; }

		public Android.Net.Uri Data { get; set; }

		public string Package { get; private set; }

		// Android gives null while the intent has no extras.
		public Bundle Extras => m_extras;

		public Intent SetPackage(string packageName)
		{
			Package = packageName;
			return this;
		}

		public Intent PutExtra(string name, int value)
		{
			(m_extras ??= new Bundle()).PutInt(name, value);
			return this;
		}

		public Intent PutExtra(string name, string value)
		{
			(m_extras ??= new Bundle()).PutString(name, value);
			return this;
		}

		public string GetStringExtra(string name) => m_extras?.GetString(name);

		public override string ToString() => "Intent { act=" + Action + (Data != null ? " dat=" + Data : "") + (Package != null ? " pkg=" + Package : "") + " }";
	}

	// What the activity behind an IntentSender does when it is started: it fills the result data and gives the result code.
	public delegate Android.App.Result IntentSenderHandler(Intent resultData);

	public sealed class IntentSender : Java.Lang.Object
	{
		readonly IntentSenderHandler m_handler;

		internal IntentSender(IntentSenderHandler handler)
		{
			m_handler = handler;
		}

		internal Android.App.Result Send(Intent resultData) => m_handler(resultData);
	}
}
