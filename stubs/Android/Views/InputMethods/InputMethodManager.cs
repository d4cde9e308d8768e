// Stands in for Android's android.view.inputmethod.InputMethodManager: showing/hiding the soft keyboard. Here it
// keeps whether the soft keyboard is shown; the host turns typed keys into the window's key presses.
using System;

namespace Android.Views.InputMethods
{
	[Flags]
	public enum ShowSoftInputFlags
	{
		None = 0,
	}

	[Flags]
	public enum HideSoftInputFlags
	{
		None = 0,
	}

	public enum ImeAction
	{
		Done = 6,
	}

	public class InputMethodManager : Java.Lang.Object
	{
		static bool s_bShown;

		public bool IsAcceptingText => s_bShown;

		public void ToggleSoftInputFromWindow(Android.OS.IBinder windowToken, ShowSoftInputFlags showFlags, HideSoftInputFlags hideFlags)
		{
			s_bShown = !s_bShown;
		}
	}
}
