// Stands in for Android's android.app.Activity: the lifecycle methods the host calls in Android's order, the UI-thread
// queue (RunOnUiThread), the content view, the window manager's display, and starting an intent sender for a result.
using System;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using Microsoft.Xna.Framework;

namespace Android.App
{
	public enum Result
	{
		Canceled = 0,
		FirstUser = 1,
		Ok = -1,
	}

	public class Activity : Context
	{
		public object ContentView { get; private set; }

		public IWindowManager WindowManager { get; } = new WindowManagerImpl();

		protected virtual void OnCreate(Bundle savedInstanceState)
		{
		}

		protected virtual void OnStart()
		{
		}

		protected virtual void OnResume()
		{
		}

		protected virtual void OnPause()
		{
		}

		protected virtual void OnStop()
		{
		}

		protected virtual void OnDestroy()
		{
		}

		protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
		{
		}

		public virtual void OnConfigurationChanged(Configuration newConfig)
		{
		}

		public void SetContentView(View view)
		{
			ContentView = view;
		}

		// The fork's game window was an Android view.
		public void SetContentView(GameWindow window)
		{
			ContentView = window;
		}

		public void RunOnUiThread(Action action)
		{
			MainThread.Post(action);
		}

		// For the host, which drives the lifecycle in Android's order (the framework's performCreate, performStart...).
		public void PerformCreate(Bundle savedInstanceState) => OnCreate(savedInstanceState);
		public void PerformStart() => OnStart();
		public void PerformResume() => OnResume();
		public void PerformPause() => OnPause();
		public void PerformStop() => OnStop();
		public void PerformDestroy() => OnDestroy();

		// For the host: runs the work queued for the UI thread (RunOnUiThread, service connections, activity results).
		public static int RunPendingUiActions()
		{
			return MainThread.RunPending();
		}

		// Starts the activity behind the sender; its result comes back through OnActivityResult on the UI thread.
		public void StartIntentSenderForResult(IntentSender intent, int requestCode, Intent fillInIntent, ActivityFlags flagsMask, ActivityFlags flagsValues, int extraFlags)
		{
			MainThread.Post(() =>
			{
				Intent data = new Intent();
				Result result = intent.Send(data);
				OnActivityResult(requestCode, result, data);
			});
		}

		sealed class WindowManagerImpl : Java.Lang.Object, IWindowManager
		{
			public Display DefaultDisplay { get; } = new Display();
		}
	}

	public sealed class PendingIntent : Java.Lang.Object, IParcelable
	{
		public PendingIntent(IntentSenderHandler handler)
		{
			IntentSender = new IntentSender(handler);
		}

		public IntentSender IntentSender { get; }

		public void WriteToParcel(Parcel dest, ParcelableWriteFlags flags)
		{
			dest.WriteValue(this);
		}
	}

	// A service declared with [Service] and [IntentFilter]; Context.BindService creates it and asks it for its binder.
	public abstract class Service : Context
	{
		public virtual void OnCreate()
		{
		}

		public abstract IBinder OnBind(Intent intent);

		public virtual void OnDestroy()
		{
		}
	}
}
