// Stands in for Android's android.app.AlertDialog and its Builder. A plain object: nothing is drawn; the dialog last
// shown can be found and its buttons clicked (by a test or the host), which runs the handlers the game gave.
using System;
using Android.Content;
using Android.Views;

namespace Android.App
{
	public class AlertDialog : Java.Lang.Object
	{
		EventHandler<DialogClickEventArgs> m_positive;
		EventHandler<DialogClickEventArgs> m_negative;

		public static AlertDialog LastShown { get; private set; }

		public string Title { get; private set; }
		public int IconId { get; private set; }
		public View View { get; private set; }
		public string PositiveButtonText { get; private set; }
		public string NegativeButtonText { get; private set; }
		public bool IsShowing { get; private set; }

		// A button click runs its handler and dismisses the dialog.
		public void Click(DialogButtonType which)
		{
			IsShowing = false;
			EventHandler<DialogClickEventArgs> handler = which == DialogButtonType.Positive ? m_positive : m_negative;
			handler?.Invoke(this, new DialogClickEventArgs((int)which));
		}

		public class Builder : Java.Lang.Object
		{
			readonly AlertDialog m_dialog = new AlertDialog();

			public Builder(Context context)
			{
			}

			public Builder SetTitle(string title)
			{
				m_dialog.Title = title;
				return this;
			}

			public Builder SetIcon(int iconId)
			{
				m_dialog.IconId = iconId;
				return this;
			}

			public Builder SetView(View view)
			{
				m_dialog.View = view;
				return this;
			}

			public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
			{
				m_dialog.PositiveButtonText = text;
				m_dialog.m_positive = handler;
				return this;
			}

			public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
			{
				m_dialog.NegativeButtonText = text;
				m_dialog.m_negative = handler;
				return this;
			}

			public AlertDialog Show()
			{
				LastShown = m_dialog;
				m_dialog.IsShowing = true;
				return m_dialog;
			}
		}
	}
}

namespace Android.Content
{
	public enum DialogButtonType
	{
		Negative = -2,
		Positive = -1,
	}

	public class DialogClickEventArgs : EventArgs
	{
		public DialogClickEventArgs(int which)
		{
			Which = which;
		}

		public int Which { get; }
	}

	[Flags]
	public enum ActivityFlags
	{
		None = 0,
	}
}
