// Stands in for Android's android.view classes: views, key events, the window manager's display and soft input modes.
using System;
using Microsoft.Xna.Framework.Graphics;

namespace Android.Views
{
	public enum Keycode
	{
		Unknown = 0,
		Back = 4,
		DpadLeft = 21,
		DpadRight = 22,
		Del = 67,
	}

	public enum KeyEventActions
	{
		Down = 0,
		Up = 1,
	}

	[Flags]
	public enum SoftInput
	{
		AdjustResize = 0x10,
	}

	public class KeyEvent : Java.Lang.Object
	{
		public KeyEvent(KeyEventActions action, Keycode code, int unicodeChar = 0, int repeatCount = 0)
		{
			Action = action;
			KeyCode = code;
			UnicodeChar = unicodeChar;
			RepeatCount = repeatCount;
		}

		public KeyEventActions Action { get; }
		public Keycode KeyCode { get; }
		public int UnicodeChar { get; }
		public int RepeatCount { get; }
	}

	public class View : Java.Lang.Object
	{
		public sealed class KeyEventArgs : EventArgs
		{
			public KeyEventArgs(bool handled, Keycode keyCode, KeyEvent e)
			{
				Handled = handled;
				KeyCode = keyCode;
				Event = e;
			}

			public bool Handled { get; set; }
			public Keycode KeyCode { get; }
			public KeyEvent Event { get; }
		}
	}

	public class ViewGroup : View
	{
		public class LayoutParams : Java.Lang.Object
		{
			public const int FillParent = -1;
			public const int WrapContent = -2;
		}

		public System.Collections.Generic.List<View> Children { get; } = new System.Collections.Generic.List<View>();

		/// <summary>
		/// Width and height are dropped; Android would apply them as the child's layout params.
		/// </summary>
		public void AddView(View child, int width, int height)
		{
			Children.Add(child);
		}
	}

	public interface IWindowManager : Android.Runtime.IJavaObject
	{
		Display DefaultDisplay { get; }
	}

	// The phone's screen: the current display mode of the graphics adapter.
	public class Display : Java.Lang.Object
	{
		/// <summary>
		/// The whole monitor's current mode, where Android's Display reports the size available to
		/// the app.
		/// </summary>
		public int Width => GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Width;
		public int Height => GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Height;
	}
}
