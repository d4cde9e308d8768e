// Stands in for the Android host, the part Android and the MonoGame-for-Android view play for the game: creates the
// launcher activity and drives its lifecycle in Android's order (OnCreate, OnStart, OnResume before the game
// initializes; OnPause, OnStop when its window loses the focus, OnStart, OnResume when it gets it back; OnPause, OnStop,
// OnDestroy when it closes), runs the UI thread's work on the game thread once a
// frame, and turns the keyboard into Android key events and the mouse into the touch screen (the left button is one
// finger, the wheel a pinch). While Android's input dialog is open, the typed keys go into its field.
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using VellaVo;

namespace AndroidHost
{
	public static class Host
	{
		// MonoGame's own queue of work for the game thread, which the game loop runs once a frame; the caller waits for it.
		static readonly MethodInfo s_clBlockOnGameThread = typeof(Game).Assembly.GetType("Microsoft.Xna.Framework.Threading")
			.GetMethod("BlockOnUIThread", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public, new[] { typeof(Action) });
		// The window's touch panel, where the fork's view delivered the touches and MonoGame recognises the gestures.
		static readonly FieldInfo s_clTouchPanelState = typeof(GameWindow).GetField("TouchPanelState", BindingFlags.Instance | BindingFlags.NonPublic);
		static readonly MethodInfo s_clAddTouch = typeof(TouchPanelState).GetMethod("AddEvent", BindingFlags.Instance | BindingFlags.NonPublic, new[] { typeof(int), typeof(TouchLocationState), typeof(Vector2) });
		static readonly FieldInfo s_clGestures = typeof(TouchPanelState).GetField("GestureList", BindingFlags.Instance | BindingFlags.NonPublic);

		static MouseState s_sMouse;
		static bool s_bFingerDown;
		static Vector2 s_sFinger;
		static AlertDialog s_clAnnouncedDialog;
		static bool s_bPaused;

		// Raised on the game thread once a frame, after the UI thread's work.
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
				clGame.Window.KeyDown += (clWindow, clKey) => OnKeyDown(clGame.Window, clKey.Key);
				clGame.Window.TextInput += (clWindow, clText) => OnTextInput(clGame.Window, clText.Character);
				// the window losing the focus is the app leaving the screen, getting it back its return (Android's pause and resume)
				clGame.Deactivated += (clSender, clArgs) => Pause(clActivity);
				clGame.Activated += (clSender, clArgs) => Resume(clActivity);
				// one frame's work queued at a time: the next is queued once the game loop has run this one; an exception
				// in it leaves the game loop and ends the program with its message, as on Android
				Action fnFrame = () => OnFrame(clActivity, clGame.Window);
				new Thread(() => { while (true) s_clBlockOnGameThread.Invoke(null, new object[] { fnFrame }); }) { IsBackground = true, Name = "Frames" }.Start();
			};
			clActivity.PerformCreate(null);
			Pause(clActivity);
			clActivity.PerformDestroy();
			return clActivity;
		}

		static void Pause(Activity clActivity)
		{
			if (!s_bPaused)
			{
				s_bPaused = true;
				clActivity.PerformPause();
				clActivity.PerformStop();
			}
		}

		static void Resume(Activity clActivity)
		{
			if (s_bPaused)
			{
				s_bPaused = false;
				clActivity.PerformStart();
				clActivity.PerformResume();
			}
		}

		static void OnFrame(Activity clActivity, GameWindow clWindow)
		{
			OnMouse(clWindow, Mouse.GetState());
			Activity.RunPendingUiActions();
			Frame?.Invoke(clActivity);
			AlertDialog clDialog = OpenDialog();
			if (clDialog != null && clDialog != s_clAnnouncedDialog)
				Console.WriteLine("Input dialog \"{0}\": type the text, Enter = {1}, Escape = {2}", clDialog.Title, clDialog.PositiveButtonText, clDialog.NegativeButtonText);
			s_clAnnouncedDialog = clDialog;
		}

		// The mouse as the touch screen: the left button is the finger, a turn of the wheel a pinch around the pointer.
		static void OnMouse(GameWindow clWindow, MouseState sMouse)
		{
			if (sMouse == s_sMouse)
				return;
			Vector2 sPos = new Vector2(sMouse.X, sMouse.Y);
			Finger(clWindow, sMouse.LeftButton == ButtonState.Pressed, sPos);
			Pinch(clWindow, sPos, (sMouse.ScrollWheelValue - s_sMouse.ScrollWheelValue) / 120);
			s_sMouse = sMouse;
		}

		// One finger on the screen, as the fork's view delivered it (pressed, moved, released) for TouchPanel.GetState and
		// MonoGame's gestures; the view also gave the horizontal part of a move as a HorizontalDrag (the carousels read it).
		public static void Finger(GameWindow clWindow, bool bDown, Vector2 sPos)
		{
			TouchPanelState clTouchPanel = (TouchPanelState)s_clTouchPanelState.GetValue(clWindow);
			if (bDown && !s_bFingerDown)
				s_clAddTouch.Invoke(clTouchPanel, new object[] { 1, TouchLocationState.Pressed, sPos });
			else if (bDown && sPos != s_sFinger)
			{
				s_clAddTouch.Invoke(clTouchPanel, new object[] { 1, TouchLocationState.Moved, sPos });
				// Queued whether or not HorizontalDrag is in TouchPanel.EnabledGestures;
				// MonoGame's own recogniser queues only enabled gestures.
				if (sPos.X != s_sFinger.X)
					AddGesture(clWindow, new GestureSample(GestureType.HorizontalDrag, TimeSpan.Zero, sPos, Vector2.Zero, new Vector2(sPos.X - s_sFinger.X, 0), Vector2.Zero));
			}
			else if (!bDown && s_bFingerDown)
				s_clAddTouch.Invoke(clTouchPanel, new object[] { 1, TouchLocationState.Released, sPos });
			s_bFingerDown = bDown;
			s_sFinger = sPos;
		}

		// Two fingers 100 pixels either side of the point, each moving 10 pixels apart a notch up (zoom in), together a notch down.
		public static void Pinch(GameWindow clWindow, Vector2 sPos, int iNotches)
		{
			if (iNotches == 0)
				return;
			Vector2 sSide = new Vector2(100, 0), sApart = new Vector2(10 * iNotches, 0);
			AddGesture(clWindow, new GestureSample(GestureType.Pinch, TimeSpan.Zero, sPos - sSide, sPos + sSide, -sApart, sApart));
		}

		static void AddGesture(GameWindow clWindow, GestureSample sGesture)
		{
			((System.Collections.Generic.Queue<GestureSample>)s_clGestures.GetValue(s_clTouchPanelState.GetValue(clWindow))).Enqueue(sGesture);
		}

		// Android's input dialog (an AlertDialog around an EditText) while it is open.
		static AlertDialog OpenDialog()
		{
			AlertDialog clDialog = AlertDialog.LastShown;
			return clDialog != null && clDialog.IsShowing && InputField(clDialog) != null ? clDialog : null;
		}

		static EditText InputField(AlertDialog clDialog)
		{
			return (clDialog.View as ViewGroup)?.Children.OfType<EditText>().FirstOrDefault();
		}

		public static void OnKeyDown(GameWindow clWindow, Keys eKey)
		{
			AlertDialog clDialog = OpenDialog();
			if (clDialog != null)
			{
				EditText clField = InputField(clDialog);
				// Backspace always drops the last character; Android's EditText deletes before the
				// cursor.
				if (eKey == Keys.Enter)
					clDialog.Click(DialogButtonType.Positive);
				else if (eKey == Keys.Escape)
					clDialog.Click(DialogButtonType.Negative);
				else if (eKey == Keys.Back && clField.Text.Length > 0)
					clField.Text = clField.Text.Substring(0, clField.Text.Length - 1);
				return;
			}
			switch (eKey)
			{
				case Keys.Escape: RaiseKey(clWindow, Keycode.Back, 0); break;
				case Keys.Back: RaiseKey(clWindow, Keycode.Del, 0); break;
				case Keys.Left: RaiseKey(clWindow, Keycode.DpadLeft, 0); break;
				case Keys.Right: RaiseKey(clWindow, Keycode.DpadRight, 0); break;
			}
		}

		public static void OnTextInput(GameWindow clWindow, char cChar)
		{
			if (char.IsControl(cChar))
				return;
			AlertDialog clDialog = OpenDialog();
			// Text always goes to the field's end, unlike Android's EditText, which inserts at the
			// cursor; outside the dialog a character comes as Keycode.Unknown, where a hardware
			// keyboard on Android gives a letter its own key code.
			if (clDialog != null)
				InputField(clDialog).Text += cChar;
			else
				RaiseKey(clWindow, Keycode.Unknown, cChar);
		}

		// Android's view reports a key as pressed, then as released.
		static void RaiseKey(GameWindow clWindow, Keycode eCode, int iUnicodeChar)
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
