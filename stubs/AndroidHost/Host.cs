// Stands in for the Android host, the part Android and the MonoGame-for-Android view play for the game: creates the
// launcher activity and drives its lifecycle in Android's order (OnCreate, OnStart, OnResume before the game
// initializes; OnPause, OnStop, OnDestroy when its window closes), runs the UI thread's work on the game thread between
// frames, and turns the keyboard into Android key events and the mouse into touch.
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Views;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using VellaVo;

namespace AndroidHost
{
	public static class Host
	{
		// MonoGame's own queue of work for the game thread, run between frames.
		static readonly MethodInfo s_clOnGameThread = typeof(Game).Assembly.GetType("Microsoft.Xna.Framework.Threading")
			.GetMethod("OnUIThread", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public, new[] { typeof(Action) });

		// Raised on the game thread between frames, after the UI thread's work.
		public static event Action<Activity> Frame;

		public static void Main(string[] args)
		{
			Run();
		}

		// Starts the launcher activity and returns when its window has closed and the activity is destroyed.
		public static Activity Run()
		{
			Type clLauncher = typeof(GameActivity).Assembly.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
			Activity clActivity = (Activity)Activator.CreateInstance(clLauncher);
			Game clGame = MiramagiaGame.Instance;
			GraphicsDeviceManager clGraphics = (GraphicsDeviceManager)clGame.Services.GetService(typeof(IGraphicsDeviceManager));
			clGraphics.DeviceCreated += (clSender, clArgs) =>
			{
				SynchronizationContext.SetSynchronizationContext(new UiThreadContext(clActivity));
				clActivity.PerformStart();
				clActivity.PerformResume();
				TouchPanel.EnableMouseTouchPoint = true;
				TouchPanel.EnableMouseGestures = true;
				clGame.Window.KeyDown += (clWindow, clKey) => OnKeyDown(clGame.Window, clKey.Key);
				clGame.Window.TextInput += (clWindow, clText) => OnTextInput(clGame.Window, clText.Character);
				Pump(clActivity);
			};
			clActivity.PerformCreate(null);
			clActivity.PerformPause();
			clActivity.PerformStop();
			clActivity.PerformDestroy();
			return clActivity;
		}

		static void Pump(Activity clActivity)
		{
			Activity.RunPendingUiActions();
			Frame?.Invoke(clActivity);
			ThreadPool.QueueUserWorkItem(_ => s_clOnGameThread.Invoke(null, new object[] { (Action)(() => Pump(clActivity)) }));
		}

		static void OnKeyDown(GameWindow clWindow, Keys eKey)
		{
			switch (eKey)
			{
				case Keys.Escape: RaiseKey(clWindow, Keycode.Back, 0); break;
				case Keys.Back: RaiseKey(clWindow, Keycode.Del, 0); break;
				case Keys.Left: RaiseKey(clWindow, Keycode.DpadLeft, 0); break;
				case Keys.Right: RaiseKey(clWindow, Keycode.DpadRight, 0); break;
			}
		}

		static void OnTextInput(GameWindow clWindow, char cChar)
		{
			if (!char.IsControl(cChar))
				RaiseKey(clWindow, Keycode.Unknown, cChar);
		}

		// Android's view reports a key as pressed, then as released.
		public static void RaiseKey(GameWindow clWindow, Keycode eCode, int iUnicodeChar)
		{
			clWindow.KeyPress?.Invoke(clWindow, new View.KeyEventArgs(false, eCode, new KeyEvent(KeyEventActions.Down, eCode, iUnicodeChar)));
			clWindow.KeyPress?.Invoke(clWindow, new View.KeyEventArgs(false, eCode, new KeyEvent(KeyEventActions.Up, eCode, iUnicodeChar)));
		}

		// The UI thread's synchronization context: continuations run as the UI thread's work.
		sealed class UiThreadContext : SynchronizationContext
		{
			readonly Activity m_clActivity;

			public UiThreadContext(Activity clActivity)
			{
				m_clActivity = clActivity;
			}

			public override void Post(SendOrPostCallback fnCallback, object clState)
			{
				m_clActivity.RunOnUiThread(() => fnCallback(clState));
			}
		}
	}
}
