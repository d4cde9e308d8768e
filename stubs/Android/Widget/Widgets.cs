// Stands in for Android's android.widget classes the game builds: text fields, a layout, and toasts. They are plain
// objects: nothing is drawn; a toast's text goes to the console.
using System;
using Android.Content;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Widget
{
	public enum ToastLength
	{
		Short = 0,
		Long = 1,
	}

	public class TextView : View
	{
		public enum BufferType
		{
			Normal = 0,
			Spannable = 1,
			Editable = 2,
		}

		public TextView(Context context)
		{
		}

		public string Text { get; set; } = "";
		public ImeAction ImeOptions { get; set; }
		public InputTypes InputType { get; set; }
		public bool SingleLine { get; private set; }

		public void SetSingleLine()
		{
			SingleLine = true;
		}

		public void SetText(string text, BufferType type)
		{
			Text = text;
		}
	}

	public class EditText : TextView
	{
		public EditText(Context context)
			: base(context)
		{
		}

		public int SelectionStart { get; private set; }

		/// <summary>
		/// Any index is kept, even past the text's end, where Android's SetSelection throws for one
		/// outside the text.
		/// </summary>
		public void SetSelection(int index)
		{
			SelectionStart = index;
		}
	}

	public class LinearLayout : ViewGroup
	{
		public LinearLayout(Context context)
		{
		}

		/// <summary>
		/// Ignored, where Android's sets the view's padding.
		/// </summary>
		public void SetPadding(int left, int top, int right, int bottom)
		{
		}
	}

	public class Toast : Java.Lang.Object
	{
		public static Toast LastShown { get; private set; }

		Toast(string text, ToastLength duration)
		{
			Text = text;
			Duration = duration;
		}

		public string Text { get; }
		public ToastLength Duration { get; }

		public static Toast MakeText(Context context, string text, ToastLength duration)
		{
			return new Toast(text, duration);
		}

		public void Show()
		{
			LastShown = this;
			Console.WriteLine("Toast: " + Text);
		}
	}
}
